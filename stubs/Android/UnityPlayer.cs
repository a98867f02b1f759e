// Stand-in for Unity's Android player class (com.unity3d.player.UnityPlayer): the way the native side
// answers the game. A message is delivered by the host on its next frame to the named GameObject.
namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            UnityEngine.Host.Queue(objectName, methodName, message);
        }
    }
}
