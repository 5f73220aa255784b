/*
 * Declares the spline settings: whether traversal plays once or loops, whether orientation follows
 * nodes or tangents, and how end control points are derived.
 */
using UnityEngine;

#region Spline
/// <summary>ループ方式</summary>
public enum eWrapMode
{
    Once,
    Loop
}

/// <summary>方向制御方式</summary>
public enum eOrientationMode
{
    /// <summary>ノードに従い方向制御する</summary>
    Node,

    /// <summary>接線方向に方向制御する</summary>
    Tangent
};

/// <summary>終端制御</summary>
public enum eEndPointsMode
{
    /// <summary>先頭と終端の制御点を補間する</summary>
    Auto,

    /// <summary>閉曲線にする際に先頭と終端の制御点を補間する</summary>
    AutoClosed,

    /// <summary>明示的に先頭と終端の制御点を指定する</summary>
    Explicit
}

#endregion
