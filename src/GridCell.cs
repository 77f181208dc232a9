/*
 * Holds one grid cell's data item and its index.
 */
using System;
using UnityEngine;

[Serializable]
public class GridCell<D> : MenuMonoBehaviour {
    public D data;
    public uint index;

    public GridCell() { }

    public virtual void Initialize() { }
}
