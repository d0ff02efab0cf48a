/*
 * Names the file in which PreferenceIO stores a preference class or struct.
 */
using System;

namespace Domain.BL.Preference
{
	[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class)]
	public class PreferenceAttribute : Attribute
	{
		public string FileName { get; }
		public PreferenceAttribute(string fileName) { FileName = fileName; }
	}
}
