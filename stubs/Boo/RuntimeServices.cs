// Replacement of Boo.Lang's RuntimeServices (no registry serves Boo.Lang): only the operator that zamanGosterici calls.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(object lhs, object rhs) { return string.Concat(lhs, rhs); }
    }
}
