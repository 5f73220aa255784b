/*
 * Attributes that hold the conditions for showing a field in the inspector. Each one names one or
 * two controlling fields and the value to compare them with. The constructors only copy their
 * arguments into public fields.
 */
using UnityEngine;

namespace KV
{
    /// <summary>
    /// 检视面板：当布尔字段等于指定值时显示该字段
    /// </summary>
    public class VisibilityWithBoolAttribute : PropertyAttribute
    {
        public string boolName;
        public bool isShow;

        public VisibilityWithBoolAttribute(string boolName, bool isShow)
        {
            this.boolName = boolName;
            this.isShow = isShow;
        }
    }

    /// <summary>
    /// 检视面板：当枚举字段等于(或不等于)指定值时显示该字段
    /// </summary>
    public class VisibilityWithEnumAttribute : PropertyAttribute
    {
        public string enumName;
        /// <summary>
        /// When true, the field shows if the enum equals enumValue. When false, it shows if the
        /// enum differs from it.
        /// </summary>
        public bool isEqual;
        /// <summary>
        /// Stored as an int, so the caller passes the enum member's numeric value.
        /// </summary>
        public int enumValue;

        public VisibilityWithEnumAttribute(string enumName, bool isEqual, int enumValue)
        {
            this.enumName = enumName;
            this.isEqual = isEqual;
            this.enumValue = enumValue;
        }
    }

    /// <summary>
    /// 检视面板：布尔字段与枚举字段同时满足时显示该字段
    /// </summary>
    public class VisibilityWithBoolAndEnumAttribute : PropertyAttribute
    {
        public string boolName;
        public bool isShow;
        public string enumName;
        public bool isEqual;
        public int enumValue;

        public VisibilityWithBoolAndEnumAttribute(string boolName, bool isShow, string enumName, bool isEqual, int enumValue)
        {
            this.boolName = boolName;
            this.isShow = isShow;
            this.enumName = enumName;
            this.isEqual = isEqual;
            this.enumValue = enumValue;
        }
    }
}
