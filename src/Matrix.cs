/*
 * Holds a row count and a column count.
 */
using UnityEngine;

public class Matrix {
	public int nr, nc;
	public Matrix(int nr, int nc) {
		this.nr = nr;
		this.nc = nc;
	}
}
