/*
 * Produces the acting order of heroes: a list of ids, an index to the next one, and inserted extra
 * actions. A negative id refers to the hero at the matching positive key.
 */
using System.Collections.Generic;

using Com.Belveza.Sgyy.Fight;

public class FightSequence
{
    private int index = 0;
    private Dictionary<int, HeroData> heros;
    private List<int> heroSequence;

    public FightSequence(Dictionary<int, HeroData> heros)
    {
        this.heros = heros;
        resetSequence();
    }

    public void resetSequence()
    {
        index = 0;
        heroSequence = new List<int>();
        foreach (var item in heros)
        {
            heroSequence.Add(item.Key);
        }
    }

    /// <summary>
    /// 插入一个ID
    /// </summary>
    /// <param name="id"></param>
    public void insert(int id)
    {
        if (id == 0) return;
        int jumpToNext = 0;
        // Ids -1 to -5 go after every such id still ahead. With [-2, 3, 7] and index 0, -4 is
        // inserted at 1. Other ids go straight to index and act next.
        if (id < 0 && -id < 6)
        {
            for (int i = index; i < heroSequence.Count; i++)
            {
                if (heroSequence[i] < 0 && -heroSequence[i] < 6)
                {
                    jumpToNext++;
                }
            }
        }
        heroSequence.Insert( index + jumpToNext,id);
    }

    /// <summary>
    /// 获得按顺序返回武将
    /// </summary>
    /// <returns></returns>
    public int getCurrActionHero( out bool turnEnd)
    {

        int id = heroSequence[index];
        index++;
        turnEnd = index == heroSequence.Count;
        // Heroes with no troops are skipped; if the skipped one was last, 0 is returned with
        // turnEnd true.
        if (heros[id < 0 ? -id : id].troopsNumber <= 0)
        {
            if (turnEnd) return 0;
            return getCurrActionHero(out turnEnd);
        }
        return id;
    }
}
