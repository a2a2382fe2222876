// Plain stand-in for the Huawei account sign-in SDK (Talmenix.HuaWeiSystem), written for this
// project: it answers every sign-in and sign-out through the callback, "1" for success, unless a
// test sets it to fail.
using System;

namespace Talmenix.HuaWeiSystem
{
    /// <summary>The Huawei account: sign in and sign out.</summary>
    public static class HuaWeiAccount
    {
        public static bool Fail;

        public static void SignIn(Action<string> callback) => callback(Fail ? "0" : "1");

        public static void SignOut(Action<string> callback) => callback(Fail ? "0" : "1");
    }
}
