// Stand-in for NGUI's EventDelegate: a callback or a (component, method name) pair called by reflection, and list execution.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCachedCallback;

    EventDelegate() { }

    public EventDelegate(Callback call)
    {
        mCachedCallback = call;
        if (call != null)
        {
            mTarget = call.Target as MonoBehaviour;
            mMethodName = call.Method.Name;
        }
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    /// <summary>
    /// This method is private here, while NGUI's EventDelegate.Execute() is public, so outside code
    /// can run delegates only through the static list overload.
    /// </summary>
    bool Execute()
    {
        if (mCachedCallback != null)
        {
            mCachedCallback();
            return true;
        }
        if ((object)mTarget == null || mTarget == null || string.IsNullOrEmpty(mMethodName))
            return false;
        for (Type type = mTarget.GetType(); type != null; type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (method != null)
            {
                try
                {
                    method.Invoke(method.IsStatic ? null : mTarget, null);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return true;
            }
        }
        // A method taking one GameObject gets the button being clicked, as an inspector-set parameter would.
        MethodInfo withObject = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(GameObject) }, null);
        if (withObject != null)
        {
            withObject.Invoke(mTarget, new object[] { UIButton.current != null ? UIButton.current.gameObject : null });
            return true;
        }
        Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "() without arguments");
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null) continue;
            del.Execute();
        }
    }
}
