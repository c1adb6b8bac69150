/*
 * Three small extension helpers: a UI hit test that accepts a null event system, a conversion from
 * world to canvas-local coordinates, and a copy of a Vector3 with only y changed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public static class EventSystemExtension
{
    /// <summary>
    /// 触摸是否落在UI上
    /// </summary>
    public static bool IsPointerOverUIObject(this EventSystem eventSystem)
    {
        // A null event system gives false, as when a scene has none.
        return eventSystem != null && eventSystem.IsPointerOverGameObject();
    }
}

public static class CameraExtension
{
    /// <summary>
    /// 世界坐标转为画布的本地坐标
    /// </summary>
    public static Vector3 WorldToCanvasPoint(this Camera camera, RectTransform canvas, Vector3 world)
    {
        return canvas.InverseTransformPoint(world);
    }
}

public static class Vector3Extension
{
    /// <summary>
    /// 返回只改了 y 的新向量
    /// </summary>
    public static Vector3 NewY(this Vector3 vector, float y)
    {
        return new Vector3(vector.x, y, vector.z);
    }
}
