/*
 * Builds a grid of blocked cells at scene load from every object tagged Wall or Box. Positions are
 * rounded to whole units and shifted by xOffset and yOffset to become array indices. GetWalls
 * copies a window of the grid into an int map, with blocked cells marked -1. BreakBox clears a
 * cell when a box is destroyed.
 */
using UnityEngine;

public class WallArrayMaker : MonoBehaviour {
	
	public static WallArrayMaker current;
	
	public int levelSizeX = 50;
	public int levelSizeY = 50;
	public int xOffset;
	public int yOffset;
	
	private bool[,] walls;
	
	void Awake() {
		current = this;
		// Cells are indexed by world coordinate plus offset; for example, with xOffset 10, a wall
		// at x = -3.2 rounds to -3 and lands in column 7.
		walls = new bool[levelSizeX, levelSizeY];
		
		for(int i = 0; i < levelSizeX; i++) {
			for(int j = 0; j < levelSizeY; j++) {
				walls[i, j] = false;
			}
		}
		
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Wall");
		
		for(int i = 0; i < objs.Length; i++) {
			int x = Mathf.RoundToInt(objs[i].transform.position.x);
			int y = Mathf.RoundToInt(objs[i].transform.position.y);
			
			// Each wall and box must lie inside 0 to levelSize - 1 once shifted.
			walls[x + xOffset, y + yOffset] = true;
		}
		
		objs = GameObject.FindGameObjectsWithTag("Box");
		
		for(int i = 0; i < objs.Length; i++) {
			int x = Mathf.RoundToInt(objs[i].transform.position.x);
			int y = Mathf.RoundToInt(objs[i].transform.position.y);
			
			walls[x + xOffset, y + yOffset] = true;
		}
	}
	
	/// <summary>
	/// Returns a w by h map whose cell [i, j] is world cell (x + i, y + j); blocked cells are -1,
	/// while open or off-grid cells are 0.
	/// </summary>
	public int[,] GetWalls(int x, int y, int w, int h) {
		int[,] result = new int[w, h];
		
		for(int i = 0; i < w; i++) {
			for(int j = 0; j < h; j++) {
				if(i + x + xOffset < levelSizeX && i + x + xOffset >= 0 && j + y + yOffset < levelSizeY && j + y + yOffset >= 0) {
					if(walls[i + x + xOffset, j + y + yOffset]) {
						result[i, j] = -1;
					} else {
						result[i, j] = 0;
					}
				} else {
					result[i, j] = 0;
				}
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Clears the cell of a broken box so later GetWalls calls see it as open.
	/// </summary>
	public void BreakBox(int x, int y) {
		if(x + xOffset < walls.GetLength(0) && y + yOffset < walls.GetLength(1)) {
			walls[x + xOffset, y + yOffset] = false;
		}
	}
	
	public int GetXOffset() {
		return xOffset;
	}
	
	public int GetYOffset() {
		return yOffset;
	}
}
