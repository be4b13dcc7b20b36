// Plans one shot of the cue ball as a caller does: dotnet run --project example -- SX SZ TX TZ H BX BZ
using System;
using System.Globalization;
using UnityEngine;

if (args.Length != 7)
{
	Console.WriteLine("usage: dotnet run --project example -- SX SZ TX TZ H BX BZ");
	return 1;
}
// The invariant culture lets float.Parse read a dot as the decimal point on any locale; a
// malformed number throws.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
float[] a = Array.ConvertAll(args, float.Parse);
float radius = 0.0286f, drag = 0.2f, g = 9.81f;
// Points lie on the table plane y = 0, with the second number of each pair as z.
Vector3 start = new Vector3(a[0], 0, a[1]), target = new Vector3(a[2], 0, a[3]);

var ai = new AIAssembly.AIAssembly();
var qua = new AIAssembly.Quadratic();
ai.Quadratic(qua, start, a[4], target, drag, g);
Console.WriteLine($"steps: {qua.t}");
Console.WriteLine($"ax: {qua.ax}");
Console.WriteLine($"bx: {qua.bx}");
Console.WriteLine($"cx: {qua.cx}");
Console.WriteLine($"az: {qua.az}");
Console.WriteLine($"bz: {qua.bz}");
Console.WriteLine($"cz: {qua.cz}");
Console.WriteLine($"leaves the table: {ai.CheckQuadraticCrossWall(qua, -1.27f, 1.27f, -0.635f, 0.635f)}");
// 4 * radius * radius is the squared distance between two touching ball centres, two radii apart.
Console.WriteLine($"passes the ball: {ai.SolveQuadraticCrossBall(qua, new Vector3(a[5], 0, a[6]), 4 * radius * radius)}");
// GetVW fills fields on ai, so they are read only after this call.
ai.GetVW(start, target, a[4], drag, g, radius);
Console.WriteLine($"v_start: ({ai.v_start.x}, {ai.v_start.y}, {ai.v_start.z})");
Console.WriteLine($"w_start: ({ai.w_start.x}, {ai.w_start.y}, {ai.w_start.z})");
Console.WriteLine($"theta1: {ai.theta1}");
Console.WriteLine($"theta2: {ai.theta2}");
Console.WriteLine($"r: {ai.r}");
return 0;
