// Stand-in for the Android ad and sign-in SDK bridge (AndroidJavaClass/AndroidJavaObject for com.dornevo.ttrzd.quick.TencentPlug): answers LoginGame and ShowSdk as a finished SDK call does, through messages to the "CSJSDKManager" object on the next frames.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const string Plug = "com.dornevo.ttrzd.quick.TencentPlug";
        const string Receiver = "CSJSDKManager";

        readonly string className;

        internal AndroidJavaObject(string className, bool _) { this.className = className; }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className == Plug && methodName == "GetInstance" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(className, false);
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            if (className != Plug) return;
            switch (methodName)
            {
                case "LoginGame":
                    // LoginSuccess() takes no argument.
                    Send(() => Deliver("LoginSuccess", null));
                    break;
                case "ShowSdk":
                    // A rewarded video that plays to the end: shown, reward granted, closed.
                    // Each PlayState* receiver takes the slot id string.
                    string slot = args != null && args.Length > 0 ? Convert.ToString(args[0]) : "";
                    Send(() =>
                    {
                        Send(() =>
                        {
                            Send(() => Deliver("PlayStateClose", slot));
                            Deliver("PlayStateRewardVerify", slot);
                        });
                        Deliver("PlayStateSuccess", slot);
                    });
                    break;
                // InitSdkS, SendEvent: nothing comes back.
            }
        }

        // As UnitySendMessage: the message arrives on the main loop at the next frame.
        static void Send(Action action) { EngineLoop.Post(action); }

        static void Deliver(string method, string arg)
        {
            GameObject receiver = GameObject.Find(Receiver);
            if (receiver == null) return;
            if (arg == null) receiver.SendMessage(method);
            else receiver.SendMessage(method, arg);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false) { }
    }
}
