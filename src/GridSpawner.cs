/*
 * Lays out max new empty children in the grid and returns the child at index minus one, so index
 * counts from one.
 */
using UnityEngine;

public class GridSpawner : MultiSpawner {
    public UIGrid grid;

    public override Transform ParentTransform(int index, int max) {

        // Each call adds max more children, so repeated calls keep growing the grid.
        for (int i = 0; i < max; i++) {
            var child = new GameObject();
            child.transform.SetParent(grid.transform);
        }

        grid.Reposition();

        return grid.GetChild(index - 1).transform;

    }

}
