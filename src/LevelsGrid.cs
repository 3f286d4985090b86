using UnityEngine;
using UnityEngine.UI;

public class LevelsGrid : MonoBehaviour
{
	public GridLayoutGroup grid;

	// Use this for initialization
	void Start ()
	{
		RectTransform rt = grid.GetComponent<RectTransform>();
		
		float hMargin, vMargin, sizeByWidth;
		
		hMargin = rt.rect.width * 0.05f;
		// Five columns and three rows. sizeByWidth fits the width with 5% gaps; the smaller of this
		// and the height-based size becomes the cell.
		sizeByWidth = (rt.rect.width - 5*hMargin) / 5;
		
		vMargin = rt.rect.height * 0.05f;
		float sizeByHeight = (rt.rect.height - 3*vMargin) / 3;
		
		float size = Mathf.Min(sizeByWidth, sizeByHeight);
		
		// Spacing is recomputed from the final size.
		hMargin = (rt.rect.width - 5*size) / 5;
		
		vMargin = (rt.rect.height - 3*size) / 3;

		grid.padding.left = (int)(hMargin / 2);
		grid.padding.top = (int)(vMargin / 2);
		
		grid.cellSize = new Vector2(size, size);
		grid.spacing = new Vector2(hMargin, vMargin);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
