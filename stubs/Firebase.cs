// Stand-in for Firebase Cloud Messaging: UIManager imports the namespace and calls nothing in it,
// so it holds one empty class to exist.
namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
    }
}
