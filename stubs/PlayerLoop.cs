// Stand-in for Unity: the player loop, whose systems UnityStandIn.Engine.Step runs in order each frame; UniTask
// inserts its runners into these phases.
using System;

namespace UnityEngine.LowLevel
{
    public struct PlayerLoopSystem
    {
        public delegate void UpdateFunction();

        public Type type;
        public PlayerLoopSystem[] subSystemList;
        public UpdateFunction updateDelegate;
    }

    public static class PlayerLoop
    {
        private static PlayerLoopSystem _current = GetDefaultPlayerLoop();

        public static PlayerLoopSystem GetDefaultPlayerLoop()
        {
            Type[] phases =
            {
                typeof(UnityEngine.PlayerLoop.TimeUpdate), typeof(UnityEngine.PlayerLoop.Initialization), typeof(UnityEngine.PlayerLoop.EarlyUpdate),
                typeof(UnityEngine.PlayerLoop.FixedUpdate), typeof(UnityEngine.PlayerLoop.PreUpdate), typeof(UnityEngine.PlayerLoop.Update),
                typeof(UnityEngine.PlayerLoop.PreLateUpdate), typeof(UnityEngine.PlayerLoop.PostLateUpdate)
            };
            // Each phase starts with an empty subSystemList here, unlike Unity, whose default
            // phases already hold the engine's own systems.
            return new PlayerLoopSystem
            {
                subSystemList = Array.ConvertAll(phases, t => new PlayerLoopSystem { type = t, subSystemList = new PlayerLoopSystem[0] })
            };
        }

        public static PlayerLoopSystem GetCurrentPlayerLoop() => _current;

        public static void SetPlayerLoop(PlayerLoopSystem loop) => _current = loop;
    }
}

namespace UnityEngine.PlayerLoop
{
    public struct TimeUpdate { }
    public struct Initialization { }
    public struct EarlyUpdate { }
    public struct FixedUpdate { }
    public struct PreUpdate { }
    public struct Update { }
    public struct PreLateUpdate { }
    public struct PostLateUpdate { }
}
