/*
 * The monster of a stage, from its master entry: name, life and the turns it allows (0 for none).
 */
using Boo.Lang;
using Boo.Lang.Runtime;

public class Monster {
    public string name;
    public long hp;
    public int maxTurn;
    public int turn;

    public Monster(Hash stage) {
        name = stage["monster"] as string;
        hp = System.Convert.ToInt64(stage["hp"]);
        maxTurn = turn = RuntimeServices.UnboxInt32(stage["turns"]);
    }

    public string localizedName {
        get { return I18N.Text(name); }
    }
}
