/*
 * Defines an attribute that takes a Type; its constructor ignores that argument.
 */
using System;
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute(Type type)
	{
	}
}
