// Stand-in for UnityEngine.SerializeField: the serializer keeps this private field.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
