using System;
using UnityEngine;
using System.Diagnostics;

/// <summary>
/// This class shadows UnityEngine.Debug for project code. Every method is marked
/// Conditional("ENABLE_LOG"), so without that symbol the compiler removes each call along with the
/// evaluation of its arguments.
/// </summary>
public class Debug
{
	/// <summary>
	/// The two properties are not conditional and forward to UnityEngine.Debug in every build.
	/// </summary>
	public static bool developerConsoleVisible { get { return UnityEngine.Debug.developerConsoleVisible; } set { UnityEngine.Debug.developerConsoleVisible = value; } }
	public static bool isDebugBuild { get { return UnityEngine.Debug.isDebugBuild; } }

	[Conditional("ENABLE_LOG")]
	public static void Break()
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void ClearDeveloperConsole()
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DebugBreak()
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
	{
	}

	/// <summary>
	/// The body is empty, so a call does nothing even when ENABLE_LOG is defined.
	/// </summary>
	[Conditional("ENABLE_LOG")]
	public static void Log(object message)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void Log(object message, UnityEngine.Object context)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void LogError(object message)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void LogError(object message, UnityEngine.Object context)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void LogException(Exception exception)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void LogException(Exception exception, UnityEngine.Object context)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void LogWarning(object message)
	{
	}

	[Conditional("ENABLE_LOG")]
	public static void LogWarning(object message, UnityEngine.Object context)
	{
	}
}
