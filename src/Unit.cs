/*
 * A unit that the player owns, with its master entry.
 */
using Boo.Lang;
using Boo.Lang.Runtime;

public class Unit {
    public string name;
    public MasterUnit master;

    public Unit(string name) {
        this.name = name;
        master = new MasterUnit { name = name, skillCost = RuntimeServices.UnboxInt32((GameEnv.masterUnits[name] as Hash)["skillCost"]) };
    }
}

public class MasterUnit {
    public string name;
    public int skillCost;
}
