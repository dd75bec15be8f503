/*
 * FightAction subtype that adds no members of its own.
 */
namespace Com.Belveza.Sgyy.Fight
{
	public class TurnAction :FightAction
	{
		
	}
}
