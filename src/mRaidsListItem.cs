/*
 * Data holder for one raid list entry: a name, army size, level, alliance name and sigil, honor
 * points gained or lost, win XP, and hero id and evolution. Each property reads and writes its
 * private field directly with no checks, so values are stored exactly as set, and the type has no
 * other behavior.
 */
using SmartLocalization;

public class mRaidsListItem
{
    string name;
    int armySize;
    int level;
    string allianceName;
    int allianceSigil;
    int honorPointsGain;
    int honorPointsLoss;
	int winXp;
	int heroId;
	int heroEvolution;

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public int ArmySize
    {
        get {return armySize; }
        set { armySize = value; }
    }

    public int Level
    {
        get {return level; }
        set { level = value; }
    }

    public string AllianceName
    {
        get {return allianceName; }
        set { allianceName = value; }
    }

    public int AllianceSigil
    {
        get {return allianceSigil; }
        set { allianceSigil = value; }
    }
    public int HonorPointsGain {
        get {
            return honorPointsGain;
        }
        set {
            honorPointsGain = value;
        }
    }

    public int HonorPointsLoss {
        get {
            return honorPointsLoss;
        }
        set {
            honorPointsLoss = value;
        }
    }

	public int WinXp {
		get {
			return winXp;
		}
		set {
			winXp = value;
		}
	}
	public int HeroId {
		get {
			return heroId;
		}
		set {
			heroId = value;
		}
	}
	public int HeroEvolution {
		get {
			return heroEvolution;
		}
		set {
			heroEvolution = value;
		}
	}
}
