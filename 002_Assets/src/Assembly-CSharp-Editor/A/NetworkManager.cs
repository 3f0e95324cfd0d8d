/*
 * Empty marker attribute, usable only on classes, tagging network and language data types.
 */
namespace GameCore
{
	using System;

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class GameDataAttribute : Attribute
	{
	}
}
