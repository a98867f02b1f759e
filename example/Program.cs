// The start: does the engine's part for the scene's start-up objects and nothing more.
using System.Threading;
using UnityEngine;

new GameObject("GameMain").AddComponent<GameMain>();
new GameObject("GameFirebaseRemoteConfig").AddComponent<GameFirebaseRemoteConfig>();
Host.Focus(true);
// About two seconds of frames, while that much real time passes.
for (int i = 0; i < 20; i++)
{
    Host.Frame(0.1f);
    Thread.Sleep(100);
}
Host.Focus(false);
Host.Frame(0.1f);
Host.Quit();
