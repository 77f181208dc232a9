/*
 * Keeps cell GameObjects in a list and looks cells up by index or by data. Cells sit along x at
 * cell_offset plus cell_gap times index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public partial class GridLayer<C, D> : MenuMonoBehaviour {
    public GameObject cellPrefab;

    protected GameObject    cell_layer;
    protected List  cells;

    public GridLayer() {
        cells = new List();
    }

    public int numCells {
        get { return cells.Count; }
    }

    public C cellAt(int index) {
        return cell_at(index);
    }

    public int indexOf(D data) {
        return index_of(cell_of(data));
    }

    public virtual float cell_offset {
        get { return 0; }
    }

    public virtual float cell_gap {
        get { return 0; }
    }

    public virtual void setup_cell(C cell, D data) { }

    public GridCell<D> as_component(GameObject cell) {
        return cell.GetComponent(typeof(GridCell<D>)) as GridCell<D>;
    }

    /// <summary>
    /// Scans the list in order, comparing each object's GridCell component with cell, and returns
    /// -1 when none matches.
    /// </summary>
    public int index_of(C cell) {
        for (int i = 0, max = cells.Count; i < max; i++) {
            GridCell<D> d = as_component(cells[i] as GameObject);
            if (RuntimeServices.EqualityOperator(d, cell)) return i;
        }
        return -1;
    }

    /// <summary>
    /// With an offset of 10 and a gap of 100, index 2 sits at x = 210.
    /// </summary>
    public virtual Vector3 cell_position_of(int index) {
        return new Vector3(cell_offset + cell_gap * index, 0, 0);
    }
}
