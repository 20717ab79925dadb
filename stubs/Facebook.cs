// Stand-in for the Facebook SDK's sign-in (Facebook.Unity.FB), a sign-in service that is not
// rebuilt: nobody is logged in, and only a test's own call may set it.
namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn { get; set; }
	}
}
