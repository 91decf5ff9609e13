// Stand-in for UnityEngine enums (Unity engine): Space, RigidbodyConstraints, CollisionDetectionMode, ForceMode, RenderMode, SystemLanguage, ThreadPriority, EventType, Rendering.AmbientMode; values as Unity numbers them.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Values match Unity's but each enum is partial: FreezeRotation and FreezeAll include Unity's
    /// FreezeRotationX bit, 16, which has no name here.
    /// </summary>
    public enum Space
    {
        World = 0,
        Self = 1,
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112,
        FreezeAll = 126,
    }

    public enum CollisionDetectionMode
    {
        Discrete = 0,
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
    }

    public enum SystemLanguage
    {
        ChineseSimplified = 40,
    }

    public enum ThreadPriority
    {
        Low = 0,
        Normal = 2,
    }

    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseDrag = 3,
        Repaint = 7,
        Layout = 8,
    }
}

namespace UnityEngine.Rendering
{
    public enum AmbientMode
    {
        Skybox = 0,
        Flat = 3,
    }
}
