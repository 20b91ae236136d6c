// Stand-in: the licence check (ay.f) and its hidden-string routines (ay.a, ay.d, ay.lu.b, ay.e).
// The licence server and its keys are not part of this project: the check always refuses,
// and the string routines return one fixed placeholder. See README "Stand-ins".

using System.Threading.Tasks;

internal class ay
{
    internal string a(string value) => HiddenString.Placeholder;

    internal string d(string value, int key) => HiddenString.Placeholder;

    /// <summary>Licence check: always refuses (no licence data, not verified).</summary>
    internal Task<(string, bool)> f(string data, string packageName) => Task.FromResult<(string, bool)>((null, false));

    internal static void e()
    {
    }

    internal static class lu
    {
        internal static string b(string data, string key) => HiddenString.Placeholder;
    }
}
