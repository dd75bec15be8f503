/*
 * Links an ArenaModel to the arena page. The model goes to the base Controller and is kept for
 * getArenaModel, and setPage casts the page it is given to ArenaPage.
 */
using mmvc.controller;
using mmvc.view;
using mmvc.model;
using mmvc.model.eventdelegate;
using Com.Belveza.Sgyy.JsonEntity;

public class ArenaController : Controller {
	public const string Event_ArenaRank_Update="Event_ArenaRank_Update";

	private ArenaPage  arenaPage;

	private ArenaModel  arenaModel;
	
	public ArenaController (ArenaModel arenaModel):base (arenaModel) {
		this.arenaModel=arenaModel;
	}

	public override void setPage (Page page) {
		base.setPage (page);
		arenaPage = page as ArenaPage;


	}
	
	public ArenaModel getArenaModel () {
		return arenaModel;
	}

}
