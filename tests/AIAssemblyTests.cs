/*
 * xUnit checks of AIAssembly's path planning. Each test fills the shared Quadratic through
 * ai.Quadratic, then checks the path's endpoints, cushion crossings, nearest approach to a ball,
 * or GetVW's results. xUnit builds a new instance for every test, so ai and qua start fresh each
 * time.
 */
using System;
using UnityEngine;
using Xunit;

namespace AIAssembly.Tests
{
	public class AIAssemblyTests
	{
		private const float drag = 0.2f, g = 9.81f, radius = 0.0286f;
		private readonly AIAssembly ai = new AIAssembly();
		private readonly Quadratic qua = new Quadratic();
		private static readonly Vector3 start = new Vector3(-0.5f, 0, 0.2f), target = new Vector3(0.4f, 0, -0.1f);
		private static readonly Vector3 left = new Vector3(-0.5f, 0, 0), right = new Vector3(0.5f, 0, 0);

		private Vector3 At(float n)
		{
			// Evaluates the path's x and z polynomials at step n, for comparison with points
			// worked out by hand.
			return new Vector3(qua.ax * n * n + qua.bx * n + qua.cx, 0, qua.az * n * n + qua.bz * n + qua.cz);
		}

		private void AssertAt(float n, Vector3 expected)
		{
			// Precision 4 compares both values after rounding to four decimal places.
			Assert.Equal(expected.x, At(n).x, 4);
			Assert.Equal(expected.z, At(n).z, 4);
		}

		[Fact]
		public void QuadraticRunsFromStartToTargetBendingH1AtHalfway()
		{
			Vector3 v = target - start;
			ai.Quadratic(qua, start, 0.15f, target, drag, g);
			AssertAt(0, start);
			AssertAt(qua.t, target);
			// Here v = (0.9, 0, -0.3), so (v.z, 0, -v.x) = (-0.3, 0, -0.9). The halfway point
			// should sit 0.15 along that unit direction from the midpoint.
			AssertAt(qua.t / 2, 0.5f * (start + target) + 0.15f * new Vector3(v.z, 0, -v.x).normalized);
		}

		[Fact]
		public void CheckQuadraticCrossWallIsTrueOnlyForAPathPastACushion()
		{
			ai.Quadratic(qua, left, 0.1f, right, drag, g);
			// From left to right, v = (1, 0, 0), so the bend pushes the apex to (0, 0, -0.1),
			// inside the z limits.
			Assert.False(ai.CheckQuadraticCrossWall(qua, -1.27f, 1.27f, -0.635f, 0.635f));
			// Aimed along the x axis, the path has ax = 0 and reaches x = 0.3 at a linear root.
			Assert.True(ai.CheckQuadraticCrossWall(qua, -1.27f, 0.3f, -0.635f, 0.635f));
			ai.Quadratic(qua, left, 0.8f, right, drag, g);
			// A bend of 0.8 puts the apex at z = -0.8, past the -0.635 cushion.
			Assert.True(ai.CheckQuadraticCrossWall(qua, -1.27f, 1.27f, -0.635f, 0.635f));
		}

		[Fact]
		public void SolveQuadraticCrossBallFindsTheBallOnTheApexOnly()
		{
			ai.Quadratic(qua, left, 0.1f, right, drag, g);
			Assert.True(ai.SolveQuadraticCrossBall(qua, new Vector3(0, 0, -0.1f), 4 * radius * radius));
			Assert.False(ai.SolveQuadraticCrossBall(qua, new Vector3(0, 0, 0.1f), 4 * radius * radius));
		}

		[Fact]
		public void SolveQuadraticCrossBallComparesTheNearestOfThreeStationaryPoints()
		{
			// The ball lies beyond the bend's centre of curvature, so the cubic has three real roots; set
			// off the middle, the earliest of them is the nearest.
			Vector3 ball = new Vector3(-0.05f, 0, 0.1f);
			ai.Quadratic(qua, left, 0.4f, right, drag, g);
			float least = float.MaxValue;
			// Samples 10001 steps to find the least squared distance by brute force. The two
			// asserts below then bracket that value within 0.1 percent.
			for (float n = 0; n <= qua.t; n += qua.t / 10000)
			{
				Vector3 d = At(n) - ball;
				least = Math.Min(least, d.x * d.x + d.z * d.z);
			}
			Assert.True(ai.SolveQuadraticCrossBall(qua, ball, least * 1.001f));
			Assert.False(ai.SolveQuadraticCrossBall(qua, ball, least * 0.999f));
		}

		[Fact]
		public void GetVWGivesQuadraticsStartVelocityAndCueAnglesInRange()
		{
			ai.Quadratic(qua, start, -0.15f, target, drag, g);
			Vector3 v = ai.v_start;
			ai.GetVW(start, target, -0.15f, drag, g, radius);
			Assert.Equal(v.x, ai.v_start.x, 4);
			Assert.Equal(v.z, ai.v_start.z, 4);
			// theta1 is in whole degrees. It is turned into radians before Math.Tan below.
			Assert.InRange(ai.theta1, 45, 89);
			Assert.Equal(Math.Round(ai.theta1), ai.theta1);
			Assert.InRange(ai.r, 0.7f * radius, radius);
			double theta2 = Math.Atan(0.15 * 22.38 / Math.Tan(ai.theta1 / 180 * Math.PI) / (target - start).magnitude);
			Assert.Equal(theta2, ai.theta2, 4);
		}
	}
}
