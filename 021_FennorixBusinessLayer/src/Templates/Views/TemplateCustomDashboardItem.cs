/*
 * Base class for dashboard entries, giving each an id, an X/Y position, a width, a height and an
 * item type. The chart, KPI and view item classes derive from it. Coordinates and sizes are
 * unchecked ints, so zero or negative values are stored as given.
 */
using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Templates.Views
{
	public class TemplateCustomDashboardItem
	{
		#region Private Fields
		private Guid id;
		private int positionX;
		private int positionY;
		private int width;
		private int height;
		/// <summary>
		/// Set separately from the runtime subclass, and nothing in these classes keeps the two in
		/// step.
		/// </summary>
		private DashboardItemType itemType;
		#endregion

		#region Public Properties

		public Guid Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public int PositionX
		{
			get { return this.positionX; }
			set { this.positionX = value; }
		}

		public int PositionY
		{
			get { return this.positionY; }
			set { this.positionY = value; }
		}

		public int Width
		{
			get { return this.width; }
			set { this.width = value; }
		}

		public int Height
		{
			get { return this.height; }
			set { this.height = value; }
		}

		public DashboardItemType ItemType
		{
			get { return this.itemType; }
			set { this.itemType = value; }
		}

		#endregion
	}
}
