/*
 * The party's four slots as cells across the screen. Tapping a unit's picture calls
 * unitInfoClickHandler, tapping its cell unitSkillClickHandler, each with the slot and its unit.
 */
using UnityEngine;

public class UnitLayer : GridLayer<UnitCell, Unit> {
    public CompilerGenerated.UnitCallable unitInfoClickHandler;
    public CompilerGenerated.UnitCallable unitSkillClickHandler;

    public override float cell_offset {
        get { return -240; }
    }

    public override float cell_gap {
        get { return 160; }
    }

    public void Start() {
        cell_layer = gameObject;
        build_cells(Player.party);
    }

    public override void setup_cell(UnitCell cell, Unit unit) {
        AsButton(cell.GetChild("UnitImage")).clickHandler = delegate () { unitInfoClickHandler((int)cell.index, cell.data); };
        AsButton(cell.gameObject).clickHandler = delegate () { unitSkillClickHandler((int)cell.index, cell.data); };
    }

    /// <summary>Shows the slot as Player now has it.</summary>
    public void NotifyUnitRemoved(int index) {
        UnitCell cell = cell_at(index);
        cell.data = Player.party[index];
        cell.Initialize();
    }
}
