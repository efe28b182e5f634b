// Stand-in for the analytics service: it prints the session and each screen hit.
namespace SA.Analytics.Google
{
    public class Manager
    {
        public static readonly Manager Client = new Manager();
        public void StartSession() => UnityEngine.Debug.Log("Analytics StartSession");
        public void SendScreenHit(string screen) => UnityEngine.Debug.Log("Analytics ScreenHit " + screen);
    }
}
