// Stand-in for FancyScrollView (namespace FancyScrollView): the scroll view keeps its data, context, position and cells
// and places the cells for the position; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace FancyScrollView
{
	public abstract class FancyScrollViewCell<TData, TContext> : MonoBehaviour where TContext : class
	{
		public int DataIndex { get; set; }
		protected TContext Context { get; private set; }
		public virtual void SetContext(TContext context) { Context = context; }
		public virtual void SetVisible(bool visible) { gameObject.SetActive(visible); }
		public abstract void UpdateContent(TData itemData);
		public abstract void UpdatePosition(float position);
	}

	public abstract class FancyScrollView<TData, TContext> : MonoBehaviour where TContext : class
	{
		public float cellInterval = 0.2f;
		public float cellOffset = 0.5f;
		public bool loop;
		[SerializeField] protected GameObject cellBase;
		[SerializeField] protected Transform cellContainer;

		protected List<TData> cellData = new List<TData>();
		protected TContext context;
		protected float currentPosition;
		private readonly List<FancyScrollViewCell<TData, TContext>> cells = new List<FancyScrollViewCell<TData, TContext>>();

		protected void SetContext(TContext context)
		{
			this.context = context;
			foreach (FancyScrollViewCell<TData, TContext> cell in cells) cell.SetContext(context);
		}

		protected void UpdateContents() { UpdatePosition(currentPosition); }

		// Cell k shows data index ceil(position - offset/interval) + k at normalized place k*interval + the first
		// cell's fraction; the cells (those under the view, then copies of cellBase as needed) are reused round-robin.
		protected void UpdatePosition(float position)
		{
			currentPosition = position;
			if (cellInterval <= 0f) return;
			float visibleMin = position - cellOffset / cellInterval;
			int dataStart = Mathf.CeilToInt(visibleMin);
			float first = (dataStart - visibleMin) * cellInterval;
			if (cells.Count == 0)
				foreach (FancyScrollViewCell<TData, TContext> own in GetComponentsInChildren<FancyScrollViewCell<TData, TContext>>(true)) { own.SetContext(context); cells.Add(own); }
			int places = 0;
			for (float p = first; p <= 1f; p += cellInterval) places++;
			while (cells.Count < places && cellBase != null)
			{
				GameObject go = Instantiate(cellBase, cellContainer != null ? cellContainer : transform);
				go.SetActive(true);
				FancyScrollViewCell<TData, TContext> cell = go.GetComponent<FancyScrollViewCell<TData, TContext>>();
				cell.SetContext(context);
				cells.Add(cell);
			}
			if (cells.Count == 0) return;
			for (int k = 0; k < cells.Count; k++)
			{
				int dataIndex = dataStart + k;
				FancyScrollViewCell<TData, TContext> cell = cells[LoopIndex(dataIndex, cells.Count)];
				if (k >= places || cellData.Count == 0 || (!loop && (dataIndex < 0 || dataIndex >= cellData.Count))) { cell.SetVisible(false); continue; }
				if (loop) dataIndex = LoopIndex(dataIndex, cellData.Count);
				cell.SetVisible(true);
				cell.DataIndex = dataIndex;
				cell.UpdateContent(cellData[dataIndex]);
				cell.UpdatePosition(first + k * cellInterval);
			}
		}

		private static int LoopIndex(int index, int length) { return ((index % length) + length) % length; }
	}
}
