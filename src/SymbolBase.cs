/*
 * Holds a symbol's serializable data: its type, id, name, display text and an extra object, plus
 * size limits shared by every symbol. Each constructor sets a subset of these. Anything left unset
 * stays at its default: id 0, empty strings, and the eDrawing type.
 */
using System;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
namespace VELVEMEX
{
    [Serializable]
    public class SymbolBase
    {
        /// <summary>
        /// 符号类型。
        /// </summary>
        public enum SymbolType
        {
            /// <summary>
            /// Being 0, eDrawing is the type of any symbol built without an explicit type.
            /// </summary>
            eDrawing = 0,
            ePicture=1,
        }
        public SymbolType symbol_type;
        /// <summary>
        /// 符号的ID。
        /// </summary>
        public int id;
        /// <summary>
        /// 符号的名称。
        /// </summary>
        public String name="";
        /// <summary>
        /// 符号的名称标注。
        /// </summary>
        public String text="";
        /// <summary>
        /// Untyped, so a caller must cast it back to whatever type it stored.
        /// </summary>
        public object other;
        /// <summary>
        /// These are static, so they are shared by all symbols and are not saved with an instance.
        /// Symbol.Draw sizes its shapes from min_width and min_height.
        /// </summary>
        public static float max_width = 50f;
        public static float max_height = 50f;
        public static float min_width = 35f;
        public static float min_height = 35f;
        public SymbolBase() { }
        /// <param name="symbol_type">符号的类型。</param>
        public SymbolBase(SymbolType symbol_type)
        {
            this.symbol_type= symbol_type;
        }
        /// <param name="id">符号的ID。</param>
        /// <param name="name">符号的名称。</param>
        public SymbolBase(int id, String name)
        {
            this.id = id;
            // A caller may pass null here, which replaces the empty-string default.
            this.name = name;
        }
        /// <param name="id">符号的ID。</param>
        /// <param name="name">符号的名称。</param>
        /// <param name="text">符号显示名称。</param>
        public SymbolBase(int id, String name, String text) 
        {
            this.id = id;
            this.name = name;
            this.text = text;
        }
        /// <param name="id">符号的ID。</param>
        /// <param name="name">符号的名称。</param>
        /// <param name="text">符号显示名称。</param>
        /// <param name="other">符号的其它（主要用于标注的方位的扩展）。</param>
        public SymbolBase(int id, String name, String text, Object other) 
        {
            this.id = id;
            this.name = name;
            this.text = text;
            this.other = other;
        }

    }
}
