/*
 * A party slot's cell: its child UnitImage shows the unit's picture, or nothing for an empty slot.
 */
using UnityEngine;

public class UnitCell : GridCell<Unit> {
    public override void Initialize() {
        GetChild("UnitImage").GetComponent<UITexture>().mainTexture = data == null ? null : LoadCharacterTexture(data.name) as Texture;
    }
}
