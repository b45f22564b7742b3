/*
 * Lazily built singleton that loads the localized hint list once and serves hints by index, by
 * level, or at random. Init groups the hints into lists keyed by their Level and records the
 * highest level, and the lookups only read these.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class HintsManager  
{
    private static HintsManager instance = null;
    public static HintsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HintsManager();
                instance.Init();
            }

            return instance;
        }
    }

    private HintInfo[] hints = null;
    private int maxLevel = 0;

    private Dictionary<int, List<HintInfo>> hintsPerLevel = new Dictionary<int, List<HintInfo>>();

    private void Init()
    {
        // If loading returns null, the dictionary stays empty, maxLevel stays 0 and GetRandomHint
        // returns null.
        hints = ItemsLoader.Load<HintInfo>("Hints/" + ConfigParams.Instance.locale + "/hints");      

        if (hints != null)
        {
            hintsPerLevel.Clear();
            foreach (HintInfo h in hints)
            {
                if (maxLevel < h.Level)
                {
                    maxLevel = h.Level;
                }

                if (!hintsPerLevel.ContainsKey(h.Level))
                {
                    hintsPerLevel[h.Level] = new List<HintInfo>();
                }
                hintsPerLevel[h.Level].Add(h);
            }
        }
    }

    public HintInfo GetRandomHint(int level)
    {
        if (hints == null)
            return null;
        // Above the highest hint level, any hint may be shown. At or below it, GetHintByLevel
        // finds a key, because maxLevel is itself a key.
        if (level <= maxLevel)
        {
            return GetHintByLevel(level);
        }
        else
        {
            int id = UnityEngine.Random.Range(0, hints.Length);

            return hints[id];
        }
    }

    public HintInfo GetHintByLevel(int level, int id = -1)
    {
        HintInfo hint = null;
        int min = 0;
        // Keeps the hint from the smallest key that is at least the requested level, with min 0
        // meaning nothing chosen yet. For keys 1, 3 and 5 and level 2, keys 3 and 5 qualify and 3
        // wins. An explicit id indexes that level's list in place of a random pick.
        foreach (int l in hintsPerLevel.Keys)
        {
            if (level <= l)
            {
                if (l < min || min==0)
                {
                    int hintId = (id == -1) ?  UnityEngine.Random.Range(0, hintsPerLevel[l].Count) : id;
                    hint = hintsPerLevel[l][hintId];
                    min = l;
                }
            }
        }

        return hint;
    }

    public HintInfo GetHintById(int id)
    {
        if (hints != null && id < hints.Length)
        {
            return hints[id];
        }
        else
            return null;        
    }
}
