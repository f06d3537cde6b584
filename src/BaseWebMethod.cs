/*
 * Base type with an empty virtual Execute that subclasses can override.
 */
using UnityEngine;

public class BaseWebMethod
{
	public virtual void Execute()
	{

	}
}
