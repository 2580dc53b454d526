// Stand-in for Infragistics.Win.UltraWinEditors.UltraNumericEditor: a TextBox holding a number boxed as its NumericType, shown with FormatString, kept within MinValue..MaxValue.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraNumericEditor : TextBox, ISupportInitialize
	{
		private object m_value;
		private NumericType m_numericType = NumericType.Integer;
		private string m_formatString;
		private bool m_initializing;

		/// <summary>Raised when Value changes, by code or by the user, but not while initializing.</summary>
		public event EventHandler ValueChanged;

		public NumericType NumericType
		{
			get { return m_numericType; }
			set
			{
				m_numericType = value;
				m_value = m_value == null ? null : ToNumericType(m_value);
				ShowValue();
			}
		}

		public string FormatString
		{
			get { return m_formatString; }
			set
			{
				m_formatString = value;
				ShowValue();
			}
		}

		public string MaskInput { get; set; }

		public char PromptChar { get; set; }

		public object MinValue { get; set; }

		public object MaxValue { get; set; }

		/// <summary>The value as a boxed int or double (by NumericType); 0 when none was set.</summary>
		public object Value
		{
			get { return ToNumericType(m_value ?? 0); }
			set
			{
				object newValue = value == null || value is DBNull ? null : ToNumericType(value);
				if (object.Equals(newValue, m_value))
				{
					ShowValue();
					return;
				}
				m_value = newValue;
				ShowValue();
				if (!m_initializing && ValueChanged != null)
				{
					ValueChanged(this, EventArgs.Empty);
				}
			}
		}

		public void BeginInit()
		{
			m_initializing = true;
		}

		public void EndInit()
		{
			m_initializing = false;
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating(e);
			Commit();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Enter)
			{
				Commit();
			}
		}

		/// <summary>Takes the typed text as the new value if it is a number in range, else shows the old value again.</summary>
		private void Commit()
		{
			double typed;
			if (double.TryParse(Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out typed)
				&& (MinValue == null || typed >= Convert.ToDouble(MinValue))
				&& (MaxValue == null || typed <= Convert.ToDouble(MaxValue)))
			{
				Value = typed;
			}
			else
			{
				ShowValue();
			}
		}

		private object ToNumericType(object value)
		{
			if (m_numericType == NumericType.Double)
			{
				return Convert.ToDouble(value, CultureInfo.InvariantCulture);
			}
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		private void ShowValue()
		{
			Text = m_value == null ? "" : ((IFormattable)m_value).ToString(m_formatString, CultureInfo.CurrentCulture);
		}
	}
}
