/*
 * Arena model whose constructor takes a PlayerPvp but keeps nothing from it.
 */
using mmvc.model;
using Com.Belveza.Sgyy.JsonEntity;

public class ArenaModel:Model {
	
	public ArenaModel(PlayerPvp data) {
		
	}
	
}
