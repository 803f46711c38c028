/*
 * Column header classes that set the header text and width through constructor overloads. The
 * editable header can also hold an editing Control, and only assignment through the Control
 * property hides that control and tags it as "not_init".
 */
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

namespace VELVEMEX.CustomControl
{
	public class BaseColumnHeader : ColumnHeader
	{
		private CustomComboBox customComboBox1;
		public BaseColumnHeader()
		{
		}

		public BaseColumnHeader(string text)
		{
			this.Text = text;
		}

		public BaseColumnHeader(string text, int width)
		{
			this.Text = text;
			this.Width = width;
		}

		private void InitializeComponent()
		{
            this.customComboBox1 = new VELVEMEX.CustomControl.CustomComboBox();
            this.customComboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.customComboBox1.FormattingEnabled = true;
            this.customComboBox1.Location = new System.Drawing.Point(0, 0);
            this.customComboBox1.Name = "customComboBox1";
            this.customComboBox1.Size = new System.Drawing.Size(121, 20);
            this.customComboBox1.TabIndex = 0;

		}

	}

	public class EditableColumnHeader : BaseColumnHeader
	{
		/// <summary>
		/// The constructors store this directly, so a control passed that way keeps its Visible and
		/// Tag values.
		/// </summary>
		Control control;

		public EditableColumnHeader()
		{
		}

		public EditableColumnHeader(string text) : base(text)
		{
		}

		public EditableColumnHeader(string text, int width) : base(text, width)
		{
		}

		public EditableColumnHeader(string text, Control control) : base(text)
		{
			this.control = control;
		}

		public EditableColumnHeader(string text, Control control, int width) : base(text, width)
		{
			this.control = control;
		}

		/// <summary>
		/// Gets/sets the contained Control. When set, the Control's Visible property
		/// is set to false and it is tagged as not initialized.
		/// </summary>
		public Control Control
		{
			get { 
				return this.control; 
			}
			set
			{
				this.control = value;
				// The setter dereferences value, so assigning null throws a
				// NullReferenceException.
				this.control.Visible = false;
				this.control.Tag = "not_init";
			}
		}	
	}
}
