/*
 * Column header that stores a pair of images for true and false values plus an editable flag. No
 * drawing happens here; the values are only kept and exposed through properties.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX.CustomControl
{
	public class BoolColumnHeader : BaseColumnHeader
	{
		private Image true_image;
		private Image false_image;

		/// <summary>
		/// Every constructor sets this to false, so a header is read-only until IsEditable is set.
		/// </summary>
		private bool is_editable;
		#region 构造函数

		public BoolColumnHeader()
		{
			this.is_editable = false;
		}

		public BoolColumnHeader(string text)
		{
			this.is_editable = false;
			this.Text = text;
		}

		public BoolColumnHeader(string text, int width)
		{
			this.is_editable = false;
			this.Text = text;
			this.Width = width;
		}

		public BoolColumnHeader(string text, Image trueimage, Image falseimage)
		{
			this.is_editable = false;
			this.Text = text;
			this.true_image = trueimage;
			this.false_image = falseimage;
		}

		public BoolColumnHeader(string text, Image trueimage, Image falseimage, int width)
		{
			this.is_editable = false;
			this.Text = text;
			this.true_image = trueimage;
			this.false_image = falseimage;
			this.Width = width;
		}
		#endregion

		/// <summary>
		/// Null unless supplied through a constructor or this setter; the same holds for
		/// FalseImage.
		/// </summary>
		public Image TrueImage
		{
			get
			{
				return this.true_image;
			}
			set
			{
				this.true_image = value;
			}
		}

		public Image FalseImage
		{
			get
			{
				return this.false_image;
			}
			set
			{
				this.false_image = value;
			}
		}

		public bool IsEditable
		{
			get
			{
				return this.is_editable;
			}
			set
			{
				this.is_editable = value;
			}
		}
	}
}
