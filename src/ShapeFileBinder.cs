/*
 * Restricts which types a binary deserializer may create when a shape file is read. BindToType
 * resolves the assembly-qualified name and throws SerializationException unless IsShapeFileType
 * accepts the resolved type. The check recurses through array element types and generic arguments,
 * so a composite type passes only if every part passes.
 */
using System;
using System.Runtime.Serialization;

namespace VELVEMEX
{
    /// <summary>
    /// 打开图形文件时只还原本程序的类型和它们用到的基本类型、集合与绘图类型，文件里的其他类型一律拒绝
    /// </summary>
    public class ShapeFileBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for a name it cannot resolve, and that case is rejected
            // the same way as a disallowed type.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsShapeFileType(type))
            {
                throw new SerializationException("图形文件中有不允许的类型: " + typeName);
            }
            return type;
        }

        private static bool IsShapeFileType(Type type)
        {
            // For arrays, by-ref and pointer types, the answer is the element type's answer, so
            // Well[] is accepted exactly when Well is.
            if (type.HasElementType)
            {
                return IsShapeFileType(type.GetElementType());
            }
            // For a type such as Dictionary<string, Well>, both arguments are checked before the
            // outer type; the outer type then passes through the System.Collections.Generic
            // namespace test.
            foreach (Type argument in type.GetGenericArguments())
            {
                if (!IsShapeFileType(argument))
                {
                    return false;
                }
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(Version) || type == typeof(System.Data.DataSet) || type == typeof(System.Data.DataTable)
                || type.Assembly == typeof(ShapeFileBinder).Assembly || type.Assembly == typeof(Utilities.Geometry.Point).Assembly
                || type.Assembly == typeof(ContourMap.Isolines).Assembly
                || type.Namespace == "System.Collections" || type.Namespace == "System.Collections.Generic"
                || type.Namespace == "System.Drawing" || type.Namespace == "System.Drawing.Drawing2D" || type.Namespace == "System.Drawing.Imaging";
        }
    }
}
