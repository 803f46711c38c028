/*
 * Keeps per-graphics-type display parameters that are read from and written back through
 * ParameterLayer. ParameterManager is a list filled in its constructor from the manager's graphics
 * type; only the well-map type adds a layer, a ParameterLayerWell holding font, well radius, drag
 * and remark flags, and two name-to-value maps. ReadParamSet and WriteParamSet use the same string
 * forms, so values written by one parse back in the other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace VELVEMEX.ShapeFramework
{
	/// <summary>
	/// 井点图参数管理类
	/// </summary>
	public class ParameterLayerWell:ParameterLayer
	{
		/// <summary>
		/// These defaults stay in effect until ReadParamSet replaces them.
		/// </summary>
		private Font font = new Font("宋体", 8.0f);			// 字体
		private Color font_color = Color.Black;				// 字体颜色
		private int well_r = 6;								// 井径
		private bool can_drag = false;						// 井名能否拖动
		private bool show_remarks = false;					// 显示中途点

		private Dictionary<string, string> default_bitmap = new Dictionary<string, string>();	// 默认的井图元符号
		private Dictionary<string, string> default_color = new Dictionary<string, string>();// 默认井图元符号颜色

		public Font Font
		{
			get
			{
				return font;
			}
			set
			{
				font = value;
			}
		}
		public Color FontColor
		{
			get
			{
				return font_color;
			}
			set
			{
				font_color = value;
			}
		}
		public int WellR
		{
			get
			{
				return well_r;
			}
			set
			{
				well_r = value;
			}
		}
		public Dictionary<string, string> DefaultBitmap
		{
			get
			{
				return default_bitmap;
			}
			set
			{
				default_bitmap = value;
			}
		}
		public Dictionary<string, string> DefaultColor
		{
			get
			{
				return default_color;
			}
			set
			{
				default_color = value;
			}
		}
		public bool CanDrag
		{
			get
			{
				return can_drag;
			}
			set
			{
				can_drag = value;
			}
		}
		public bool ShowRemarks
		{
			get
			{
				return show_remarks;
			}
			set
			{
				show_remarks = value;
			}
		}
        public ParameterLayerWell(ParameterManager parameter_manager, string index_name)
            : base(parameter_manager, index_name)
		{
		}
		public override bool ReadParamSet()
		{
			// Parsing happens only after the base read succeeds; when it fails, the method still
			// returns true without changing any field.
			if (base.ReadParamSet())
			{
				try
				{
					// Each value goes through a parse that throws on bad text; the catch then
					// returns false, and fields assigned before the failure keep their new values.
					string param_string = "";
					// 字体大小
					float font_size = float.Parse(this.ReadParamByName("Well_FontSize"));
					// 字体名称
					param_string = this.ReadParamByName("Well_FontName");
					// The font is replaced only when both a nonzero size and a name were read;
					// otherwise the previous font stays.
					if (font_size != 0 && param_string != "")
					{
						this.font = new Font(param_string, font_size);
					}
					// 能否拖动
					this.can_drag = (this.ReadParamByName("CanDrag") == "1");
					// 井径
					this.well_r = int.Parse(this.ReadParamByName("Well_R"));
					// 井名颜色
					this.font_color = Color.FromArgb(int.Parse(this.ReadParamByName("Well_FontColor")));
					// 显示中途点
					this.show_remarks = (this.ReadParamByName("ShowRemarks") == "1");
					// 井颜色
					param_string = this.ReadParamByName("DefaultColor");
					// The list is stored as key=value pairs ended by ';', e.g. "a=1;b=2;" splits
					// into "a=1", "b=2" and an empty trailing entry, which yields one part and is
					// skipped, as is any entry containing more than one '='.
					foreach (string param in param_string.Split(';'))
					{
						string[] param_pair = param.Split('=');
						if (param_pair.Length == 2)
						{
							// Keys already present are not overwritten, so a repeated read only
							// adds new keys and the first value seen for a key wins.
							if (!this.default_color.ContainsKey(param_pair[0]))
								this.default_color.Add(param_pair[0], param_pair[1]);
						}
					}
					// 井符号
					param_string = this.ReadParamByName("DefaultBitmap");
					foreach (string param in param_string.Split(';'))
					{
						string[] param_pair = param.Split('=');
						if (param_pair.Length == 2)
						{
							if (!this.default_bitmap.ContainsKey(param_pair[0]))
								this.default_bitmap.Add(param_pair[0], param_pair[1]);
						}
					}
				}
				catch (Exception)
				{
					return false;
				}
			}
			return true;
		}
		public override bool WriteParamSet()
		{
			// Colours are stored as the ToArgb integer, e.g. Color.Black is written as -16777216,
			// which Color.FromArgb turns back into the same colour on read.
			try
			{
				// 字体大小
				this.WriteParamByName("Well_FontSize", this.font.Size.ToString());
				// 字体名称
				this.WriteParamByName("Well_FontName", this.font.Name);
				// 能否拖动
				this.WriteParamByName("CanDrag", (this.can_drag) ? "1" : "0");
				// 井径
				this.WriteParamByName("Well_R", this.well_r.ToString());
				// 井名颜色
				this.WriteParamByName("Well_FontColor", this.font_color.ToArgb().ToString());
				// 显示中途点
				this.WriteParamByName("ShowRemarks", (this.show_remarks) ? "1" : "0");
				// 井颜色
				string param_string = "";
				foreach (KeyValuePair<string, string> default_color_pair in this.default_color)
				{
					// Every pair, including the last, ends with ';', matching the split used on
					// read.
					param_string += default_color_pair.Key + "=" + default_color_pair.Value + ";";
				}
				this.WriteParamByName("DefaultColor", param_string);
				// 井符号
				param_string = "";
				foreach (KeyValuePair<string, string> default_bitmap_pair in this.default_bitmap)
				{
					param_string += default_bitmap_pair.Key + "=" + default_bitmap_pair.Value + ";";
				}
				this.WriteParamByName("DefaultBitmap", param_string);
				// The base values are written last, and only after all of these succeed.
				return base.WriteParamSet();
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	/// <summary>
	/// 参数管理类
	/// </summary>
	[Serializable]
	public class ParameterManager : List<ParameterLayer>
	{
		private Manager manager;
		private string file_name = "";

		public Manager Manager
		{
			get
			{
				return manager;
			}
		}
		public string FileName
		{
			get
			{
				return file_name;
			}
		}
		public ParameterManager(Manager manager, string file_name)
		{
			this.manager = manager;
			this.file_name = file_name;
			this.CreateParameterManagerLayer();
		}
		private void CreateParameterManagerLayer()
		{
			// The manager's graphics type decides which parameter layer, if any, is added; every
			// case other than 井位图 adds none, leaving the list empty.
			string graphics_type = this.manager.GraphicsType;
			ParameterLayer parameter_layer = null;
			switch (graphics_type)
			{
				case "背景图":
					break;
				case "井位图":
					parameter_layer = new ParameterLayerWell(this, graphics_type);
					break;
				case "开采现状图":
					break;
				case "开采现状图_柱状图":
					break;
				case "井位预警图":
					break;
				case "连井栅状图":
					break;
				case "多井对比图":
					break;
				case "井网图":
					break;
				case "管线图":
					break;
				case "图形批注":
					break;
				case "文字批注":
					break;
				case "含油面积":
				case "断层线":
					break;
				case "标题":
				case "图例":
				case "指北针":
				case "比例尺":
					break;
				case "等值线图":
					break;
				case "开发曲线":
					break;
			}
			if (parameter_layer != null)
			{
				this.Add(parameter_layer);
			}
		}
		public ParameterLayer GetParameterManagerLayerByName(string layer_name)
		{
			foreach (ParameterLayer parameter_layer in this)
			{
				// Returns the first layer whose Name matches, or null when none does.
				if (parameter_layer.Name == layer_name)
				{
					return parameter_layer;
				}
			}
			return null;
		}
		public bool WriteParameter()
		{
			foreach (ParameterLayer parameter_layer in this)
			{
				// Writing stops at the first failing layer; layers before it have already been
				// written.
				if (!parameter_layer.WriteParamSet())
				{
					return false;
				}
			}
			return true;
		}
	}
}
