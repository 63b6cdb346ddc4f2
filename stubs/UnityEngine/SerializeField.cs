// Stand-in for UnityEngine.SerializeField: marks a non-public field as serialised.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
