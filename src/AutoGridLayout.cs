/*
 * Extends the grid layout so that cell size stretches to fill the rect, from either a fixed column
 * count or a fixed row count. The other count comes from the number of children.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
[AddComponentMenu("Layout/Auto Grid Layout Group", 152)]
public class AutoGridLayout : GridLayoutGroup
{
	[SerializeField]
	private bool m_IsColumn;
	[SerializeField]
	private int m_Column = 1;
	[SerializeField]
	private int m_Row = 1;
		
	public override void CalculateLayoutInputHorizontal()
	{
		base.CalculateLayoutInputHorizontal();
		
		float childNum_horizontal = -1f;
		float childNum_vertical = -1f;
		if (m_IsColumn)
		{
			childNum_horizontal = m_Column;
			// A column count of zero or less is treated as 1, so the division below has a valid
			// divisor.
			if (childNum_horizontal <= 0) 
			{
				childNum_horizontal = 1f;
			}
			// The divisor is a float, so the division is not truncated. For example, 7 children in
			// 3 columns gives 2.33, which rounds up to 3 rows.
			childNum_vertical = Mathf.CeilToInt(transform.childCount / childNum_horizontal);
		}
		else 
		{
			childNum_vertical = m_Row;
			if (childNum_vertical <= 0)
			{
				childNum_vertical = 1f;
			}
			childNum_horizontal = Mathf.CeilToInt(transform.childCount / childNum_vertical);
		}
		
		// Each size is the rect size minus the gaps between cells and the padding, split evenly.
		// For example, width 300 with 3 columns, spacing 10 and padding 10+10 gives (300-20-20)/3
		// ≈ 86.7.
		var vHeight = rectTransform.rect.height - ((childNum_vertical - 1f) * spacing.y) - (padding.top + padding.bottom);
		var cHeight = vHeight / childNum_vertical;
		var vWidth = rectTransform.rect.width - ((childNum_horizontal - 1f) * spacing.x) - (padding.right + padding.left);
		var cWidth = vWidth / childNum_horizontal;
		
		cellSize = new Vector2(cWidth, cHeight);
	}
}
