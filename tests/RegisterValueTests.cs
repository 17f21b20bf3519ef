using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class RegisterValueTests
{
    class Target
    {
        /// <summary>
        /// The field is protected, so Init must find non-public fields too.
        /// </summary>
        protected int hp = 7;
        public float speed = 1.5f;
        public bool alive = true;
        public Vector3 position = new Vector3(1, 2, 3);
        public static int count = 4;
        /// <summary>
        /// A string is not a supported field type, so Init refuses label.
        /// </summary>
        public string label = "x";
    }

    [Fact]
    public void WatchesInstanceAndStaticFields()
    {
        Target target = new Target();
        object[] Watch(object obj, Type type, string field)
        {
            RegisterValue value = new RegisterValue();
            Assert.True(value.Init(obj, type, field, "player", 0.5f));
            return value.GetValue();
        }

        Assert.Equal(new object[] { 7 }, Watch(target, null, "hp"));
        Assert.Equal(new object[] { 1.5f }, Watch(target, null, "speed"));
        Assert.Equal(new object[] { true }, Watch(target, null, "alive"));
        // A Vector3 field comes back as three floats.
        Assert.Equal(new object[] { 1f, 2f, 3f }, Watch(target, null, "position"));
        Assert.Equal(new object[] { 4 }, Watch(null, typeof(Target), "count"));
    }

    [Fact]
    public void InitRefusesNoTargetMissingFieldAndUnsupportedType()
    {
        Assert.False(new RegisterValue().Init(null, null, "hp", "player", 1));
        Assert.False(new RegisterValue().Init(new Target(), null, "nothing", "player", 1));
        // speed is an instance field, which a type alone cannot reach.
        Assert.False(new RegisterValue().Init(null, typeof(Target), "speed", null, 1));
        Assert.False(new RegisterValue().Init(new Target(), null, "label", "player", 1));
    }

    /// <summary>
    /// With no inlining, the Target never sits in the test's own frame, so nothing there keeps it
    /// reachable when the GC runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static RegisterValue WatchShortLived()
    {
        RegisterValue value = new RegisterValue();
        value.Init(new Target(), null, "hp", "short", 1);
        return value;
    }

    [Fact]
    public void GetValueIsNullOnceTargetIsCollected()
    {
        RegisterValue value = WatchShortLived();
        GC.Collect();
        GC.WaitForPendingFinalizers();
        // Null here shows RegisterValue does not keep its target alive.
        Assert.Null(value.GetValue());
    }
}
