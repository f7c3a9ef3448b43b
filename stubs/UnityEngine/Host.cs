// Stand-in for the Unity engine's player loop, written for this project; not Unity's code.
// Host is NOT part of Unity: the host program (player/) and the tests drive the frame loop with it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        // Called with a scene name to build that scene's objects (SceneManager.LoadScene ends here).
        public static Action<string> SceneBuilder;

        // One frame: Starts, Update, coroutines, Invokes, LateUpdate, pending Destroys, pending scene load.
        public static void Step(float deltaTime)
        {
            Engine.Step(deltaTime);
        }

        // Steps until `seconds` of game time have passed; the last step may be shorter.
        public static void Advance(float seconds, float frame = 1f / 30f)
        {
            double remaining = seconds;
            while (remaining > 1e-6)
            {
                float delta = (float)Math.Min(frame, remaining);
                Engine.Step(delta);
                remaining -= delta;
            }
        }

        // Simulates the app being closed: focus loss and pause, then OnApplicationQuit, then every
        // object is destroyed (OnDisable/OnDestroy) and all engine state cleared, so a new start in
        // the same process begins empty.
        public static void Quit()
        {
            Engine.Broadcast("OnApplicationFocus", new object[] { false });
            Engine.Broadcast("OnApplicationPause", new object[] { true });
            Engine.Broadcast("OnApplicationQuit", null);
            Engine.Reset();
            Social.Reset();
            PlayerPrefs.Unload();
        }

        // Live roots: the current scene's, then DontDestroyOnLoad's, in creation order.
        public static IReadOnlyList<GameObject> Roots
        {
            get { return Engine.AllRoots(); }
        }
    }
}
