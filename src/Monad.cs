/*
 * Provides typed Sum, Difference and Multiply as named static methods, and W, which runs an action
 * on a value and returns that same value so calls can be chained.
 */
using System;

public static class Operators {
	public static double Sum( double a, double b ) { return a + b; }
	public static float Sum( float a, float b ) { return a + b; }
	public static int Sum( int a, int b ) { return a + b; }

	public static double Difference( double a, double b ) { return a - b; }
	public static float Difference( float a, float b ) { return a - b; }
	public static int Difference( int a, int b ) { return a - b; }

	public static double Multiply( double a, double b ) { return a * b; }
	public static float Multiply( float a, float b ) { return a * b; }
	public static int Multiply( int a, int b ) { return a * b; }
}

public static class Monad {
	/// <summary>
	/// For a reference type the action can change the returned object, but a struct is passed by
	/// value, so the action's changes are lost.
	/// </summary>
	public static T W<T>( this T obj, Action<T> f ) {
		f( obj );
		return obj;
	}
}
