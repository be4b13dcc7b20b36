/*
 * Plans a shot whose path bends sideways in the horizontal x–z plane, then tests that path against
 * walls and a ball. Quadratic and GetVW offset the straight start-to-target line by h_1 along its
 * horizontal perpendicular and derive a start velocity under a constant sideways pull of drag*g.
 * Quadratic stores the path as per-axis polynomials in a Quadratic object. CheckQuadraticCrossWall
 * and SolveQuadraticCrossBall then solve those polynomials. Every solver returns through the
 * shared fields tempf, tempf2, tempf3, p and q, so each result must be read before the next solver
 * call.
 */
using UnityEngine;

namespace AIAssembly
{
	public class Quadratic
	{
		/// <summary>
		/// Each axis follows a*t*t + b*t + c, where t counts fixed physics steps. t is the step
		/// count at which the path returns to the target.
		/// </summary>
		public float ax, bx, cx, az, bz, cz, t;
	}

	public class AIAssembly
	{
		private Vector3 v_fi;
		public Vector3 v_1, v_2, v_3, v_4, v_start, w_start;
		private float tempf3, p, q;
		public float theta1, theta2, r, tempf, tempf2;

		/// <summary>
		/// Solves t³ + k t² + m t + n = 0 with Cardano's method, using p and q for the depressed
		/// cubic. Roots land in tempf, tempf2 and tempf3, and 10000000 fills any slot with no root.
		/// </summary>
		private void SolveCubic(float k, float m, float n)
		{
			p = (-k * k / 3) + m;
			q = k / 3;
			q = 2 * q * q * q - q * m + n;
			tempf = q / 2;
			tempf2 = p / 3;

			tempf = tempf2 * tempf2 * tempf2 + tempf * tempf;
			k /= 3;
			if (tempf > 0)
			{
				tempf = Mathf.Sqrt(tempf);
				tempf = Pow1div3(-q / 2 + tempf) + Pow1div3(-q / 2 - tempf) - k;
				tempf2 = tempf3 = 10000000;
			}
			else if (tempf == 0)
			{
				tempf = -Pow1div3(-q / 2);
				tempf2 = -tempf * 2;
				tempf -= k;
				tempf2 -= k;
				tempf3 = 10000000;
			}
			else
			{
				// With a negative discriminant there are three real roots, so the trigonometric
				// form is used; 1.73205 is √3.
				q = -q / 2;
				p = -tempf;
				tempf = Mathf.Sqrt(p + q * q);
				tempf2 = Mathf.Atan2(Mathf.Sqrt(p), q);
				p = Pow1div3(tempf);
				q = tempf2 / 3;
				tempf = p * Mathf.Cos(q);
				tempf2 = -(tempf + 1.73205f * p * Mathf.Sin(q));
				tempf *= 2;
				tempf3 = -tempf2 - tempf;
				tempf -= k;
				tempf2 -= k;
				tempf3 -= k;
			}
		}

		private void SolveQuadratic(float a, float b, float c)
		{
			// Roots land in tempf and tempf2, and 1000000 marks the case with no real root.
			tempf = b * b - 4 * a * c;
			// A zero a, as for a shot along a world axis, leaves the linear root.
			if (a == 0)
			{
				tempf = tempf2 = -c / b;
			}
			else if (tempf < 0)
			{
				tempf = tempf2 = 1000000;
			}
			else if (tempf == 0)
			{
				tempf = tempf2 = -b / (2 * a);
			}
			else
			{
				tempf = Mathf.Sqrt(tempf);
				tempf2 = (-b + tempf) / (2 * a);
				tempf = (-b - tempf) / (2 * a);
			}
		}

		/// <summary>
		/// Returns true if x reaches x1 or x2, or z reaches y1 or y2, at any step in [0, t].
		/// </summary>
		public bool CheckQuadraticCrossWall(Quadratic Qua, float x1, float x2, float y1, float y2)
		{
			SolveQuadratic(Qua.ax, Qua.bx, Qua.cx - x1);
			if (tempf >= 0 && tempf <= Qua.t || tempf2 >= 0 && tempf2 <= Qua.t) return true;
			SolveQuadratic(Qua.ax, Qua.bx, Qua.cx - x2);
			if (tempf >= 0 && tempf <= Qua.t || tempf2 >= 0 && tempf2 <= Qua.t) return true;
			SolveQuadratic(Qua.az, Qua.bz, Qua.cz - y1);
			if (tempf >= 0 && tempf <= Qua.t || tempf2 >= 0 && tempf2 <= Qua.t) return true;
			SolveQuadratic(Qua.az, Qua.bz, Qua.cz - y2);
			if (tempf >= 0 && tempf <= Qua.t || tempf2 >= 0 && tempf2 <= Qua.t) return true;
			return false;
		}

		public void Quadratic(Quadratic Qua, Vector3 position_start, float h_1, Vector3 position_fi,
							  float drag, float g)
		{
			v_1 = position_fi - position_start;
			// v_4 is the sideways offset, and the sign of h_1 picks the side.
			v_2 = 0.5f * v_1 + h_1 * new Vector3(v_1.z, 0, -v_1.x).normalized;
			v_4 = v_2 - 0.5f * v_1;
			// T² = 8|h_1|/(drag*g*dt²), so the sideways offset peaks at exactly |h_1| at T/2 and
			// is back to zero at T.
			Qua.t = Mathf.Sqrt(Mathf.Abs(h_1) * 8 / (drag * g * Time.fixedDeltaTime * Time.fixedDeltaTime));
			// The sideways term cancels the pull by step T. The term along v_1 covers |v_1| in T
			// steps.
			v_start = drag * g * Qua.t * 0.5f * Time.fixedDeltaTime * v_4.normalized +
					  v_1.magnitude / (Qua.t * Time.fixedDeltaTime) * v_1.normalized;
			Qua.ax = -0.5f * v_4.normalized.x * drag * g * Time.fixedDeltaTime * Time.fixedDeltaTime;
			Qua.bx = v_start.x * Time.fixedDeltaTime;
			Qua.cx = position_start.x;
			Qua.az = -0.5f * v_4.normalized.z * drag * g * Time.fixedDeltaTime * Time.fixedDeltaTime;
			Qua.bz = v_start.z * Time.fixedDeltaTime;
			Qua.cz = position_start.z;
		}

		public void GetVW(Vector3 position_start, Vector3 position_fi, float h_1, float drag, float g, float radius)
		{
			v_1 = position_fi - position_start; //初始位置到目标位置的向量 
			v_2 = 0.5f * v_1 + h_1 * new Vector3(v_1.z, 0, -v_1.x).normalized;
			v_4 = v_2 - 0.5f * v_1;
			// This t is half of Quadratic's T, so v_start comes out the same.
			float t = Mathf.Sqrt(Mathf.Abs(h_1) * 2 / (drag * g * Time.fixedDeltaTime * Time.fixedDeltaTime));
			v_start =
				drag * g * t * Time.fixedDeltaTime *
				v_4.normalized +
				v_1.magnitude / (2 * t * Time.fixedDeltaTime) *
				v_1.normalized;
			v_fi = v_start - 2 * t / 0.1f * Time.fixedDeltaTime * drag * g * v_4.normalized;
			tempf = radius * 3.14f / 180f;
			w_start.x =
				(-v_fi.z * 7 / 5 + v_start.z) /
				(0.4f * tempf);
			w_start.z = (v_fi.x * 7 / 5 - v_start.x) / (0.4f * tempf);
			w_start.y = 0;
			// The int overload of Random.Range gives whole degrees from 45 to 89.
			theta1 = Random.Range(45, 90);
			theta2 = Mathf.Atan(Mathf.Abs(h_1) * 22.38f / Mathf.Tan(theta1 / 180f * Mathf.PI) / v_1.magnitude);
			r = Random.Range(radius * 0.7f, radius);
		}

		public bool SolveQuadraticCrossBall(Quadratic Qua, Vector3 ballPos, float d_2)
		{
			// The derivative of the squared x–z distance to the ball is a cubic, so this divides
			// by its leading coefficient. Its roots are the nearest and farthest approach times.
			// The argument uses tempf before SolveCubic overwrites it.
			tempf = 2 * Qua.ax * Qua.ax + 2 * Qua.az * Qua.az;
			SolveCubic(3 * (Qua.ax * Qua.bx + Qua.az * Qua.bz) / tempf,
					   (2 * (Qua.ax * Qua.cx + Qua.az * Qua.cz - Qua.ax * ballPos.x - Qua.az * ballPos.z) + Qua.bx *
						Qua.bx + Qua.bz * Qua.bz) / tempf,
					   (Qua.bx * Qua.cx + Qua.bz * Qua.cz - Qua.bx * ballPos.x - Qua.bz * ballPos.z) / tempf);
			if (tempf > 0 && tempf <= Qua.t && CalculateAnsSqrDistanceLittleThanD2(ref tempf, Qua, ref ballPos, ref d_2))
				return true;
			if (tempf2 > 0 && tempf2 <= Qua.t &&
				CalculateAnsSqrDistanceLittleThanD2(ref tempf2, Qua, ref ballPos, ref d_2)) return true;
			if (tempf3 > 0 && tempf3 <= Qua.t &&
				CalculateAnsSqrDistanceLittleThanD2(ref tempf3, Qua, ref ballPos, ref d_2)) return true;
			return false;
		}

		private bool CalculateAnsSqrDistanceLittleThanD2(ref float t, Quadratic Qua, ref Vector3 ballPos, ref float d_2)
		{
			p = Qua.ax * t * t + Qua.bx * t + Qua.cx;
			q = Qua.az * t * t + Qua.bz * t + Qua.cz;
			return
				((p - ballPos.x) * (p - ballPos.x) + (q - ballPos.z) * (q - ballPos.z) <= d_2);
		}

		/// <summary>
		/// Keeps the sign, because Mathf.Pow returns NaN for a negative base with a fractional
		/// exponent.
		/// </summary>
		private float Pow1div3(float a)
		{
			if (a < 0)
				return -Mathf.Pow(-a, 0.333333333f);
			else
				return Mathf.Pow(a, 0.333333333f);
		}
	}
}
