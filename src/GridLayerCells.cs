/*
 * GridLayer's cells: one clone of cellPrefab an item under cell_layer, placed by
 * cell_position_of, and looked up by index or by data.
 */
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

public partial class GridLayer<C, D> where C : GridCell<D> {
    public C cell_at(int index) {
        return as_component(cells[index] as GameObject) as C;
    }

    /// <summary>The first cell holding data, or null.</summary>
    public C cell_of(D data) {
        foreach (GameObject go in cells) {
            if (RuntimeServices.EqualityOperator(as_component(go).data, data)) return as_component(go) as C;
        }
        return null;
    }

    public void build_cells(IEnumerable items) {
        foreach (D data in items) {
            GameObject go = (GameObject)Instantiate(cellPrefab);
            go.transform.parent = cell_layer.transform;
            go.transform.localPosition = cell_position_of(cells.Count);
            C cell = as_component(go) as C;
            cell.data = data;
            cell.index = (uint)cells.Count;
            cells.Add(go);
            cell.Initialize();
            setup_cell(cell, data);
        }
    }
}
