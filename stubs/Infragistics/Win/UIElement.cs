// Stand-in for Infragistics.Win.UIElement: a part of a control's display, with the object it shows (its context) and the part it lies in.
using System;
using System.Drawing;

namespace Infragistics.Win
{
	public class UIElement
	{
		private UIElement m_parent;
		private object m_context;

		internal UIElement(UIElement parent, object context)
		{
			m_parent = parent;
			m_context = context;
		}

		public UIElement Parent
		{
			get { return m_parent; }
		}

		/// <summary>The innermost element at a point in the control's coordinates; this element where no smaller one lies.</summary>
		public virtual UIElement ElementFromPoint(Point point)
		{
			return this;
		}

		/// <summary>The object of that type shown by this element or the nearest one it lies in; null if none.</summary>
		public object GetContext(Type type)
		{
			for (UIElement element = this; element != null; element = element.m_parent)
			{
				if (type.IsInstanceOfType(element.m_context))
				{
					return element.m_context;
				}
			}
			return null;
		}

		/// <summary>This element or the nearest one it lies in that is of that type; null if none.</summary>
		public UIElement GetAncestor(Type type)
		{
			for (UIElement element = this; element != null; element = element.m_parent)
			{
				if (type.IsInstanceOfType(element))
				{
					return element;
				}
			}
			return null;
		}
	}
}
