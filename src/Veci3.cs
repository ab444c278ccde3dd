/*
 * Veci3 is a serializable integer 3D vector for grid cells, built from Unity's float Vector3 by
 * flooring or rounding each component. Equality, the lexicographic x-then-y-then-z operators and
 * CompareTo all use the same order, so cells compare and sort consistently. Arithmetic, magnitudes
 * and axis helpers work per component in integers. The six-direction helpers turn eDirection6
 * values into unit steps for neighbour lookup. Parse reads either comma-separated coordinates or a
 * letter-and-number cell label, and returns invalid for a label with no digits or an unrecognised
 * form.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Vector3 作一個真實可用的 int vector
///
/// 領域界線(domain_mark)：整數格子的分界
///
/// </summary>

/// <summary>
/// Integer Vector3
/// </summary>
[System.Serializable]
public struct Veci3 : IComparable
{
	public int x;
	public int y;
	public int z;

	public Veci3(int x_, int y_, int z_)
	{
		x = x_;
		y = y_;
		z = z_;
	}

	/// <summary>
	/// Marks how a cell lies against a domain boundary; Uncheck is 0, so a default-initialised mark
	/// reads as not yet checked.
	/// </summary>
	public enum eDomainMark
	{
		Uncheck = 0,    // 未檢查
		Inner = 1,      // 在內
		Border = 2,     // 在邊界上
		Outer = 3       // 在外面
	}

	public static Veci3 MaxValue { get { return new Veci3 (int.MaxValue, int.MaxValue, int.MaxValue); } }
	public static Veci3 MinValue { get { return new Veci3 (int.MinValue, int.MinValue, int.MinValue); } }

	/// <summary>
	/// Floor moves toward negative infinity, so (-0.5, 1.9, 2) becomes (-1, 1, 2), whereas Round
	/// snaps to the nearest integer.
	/// </summary>
	public static Veci3 Floor(Vector3 vec)
	{
		return new Veci3(
			Mathf.FloorToInt(vec.x),
			Mathf.FloorToInt(vec.y),
			Mathf.FloorToInt(vec.z));
	}

	public static Veci3 Round(Vector3 vec)
	{
		return new Veci3(
			Mathf.RoundToInt(vec.x),
			Mathf.RoundToInt(vec.y),
			Mathf.RoundToInt(vec.z));
	}

	public bool Equals(Veci3 obj)
	{
		return x == obj.x && y == obj.y && z == obj.z;
	}

	public override bool Equals(object obj)
	{
		if (!(obj is Veci3))
			return false;
		Veci3 vec = (Veci3)obj;
		if (vec == null)
			return false;
		return this == vec;
	}

	/// <summary>
	/// Indices 0, 1 and 2 map to x, y and z; any other index logs an error, reads as 0, and leaves
	/// the vector unchanged on write.
	/// </summary>
	public int this[int i]
	{
		get
		{
			if (i == 0)
				return x;
			else if (i == 1)
				return y;
			else if (i == 2)
				return z;
			else
			{
				Debug.LogError(string.Format("Cannot access Veci3 by {0}", i));
				return 0;
			}
		}
		set
		{
			if (i == 0)
				x = value;
			else if (i == 1)
				y = value;
			else if (i == 2)
				z = value;
			else
				Debug.LogError(string.Format("Cannot access Veci3 by {0}", i));
		}
	}

	public override int GetHashCode()
	{
		return x.GetHashCode() ^ z.GetHashCode();
	}

	// Static operators

	public static bool operator ==(Veci3 a, Veci3 b)
	{
		return a.x == b.x && a.y == b.y && a.z == b.z;
	}
	public static bool operator !=(Veci3 a, Veci3 b)
	{
		return !(a == b);
	}
	/// <summary>
	/// A cell is valid only when every component is non-negative, so invalid (-1, -1, -1) fails.
	/// </summary>
	public static bool IsValidCell(Veci3 p)
	{
		return p.x >= 0 && p.y >= 0 && p.z >= 0;
	}

	public static Veci3 operator +(Veci3 a, Veci3 b)
	{
		return new Veci3(a.x + b.x, a.y + b.y, a.z + b.z);
	}
	public static Veci3 operator -(Veci3 a, Veci3 b)
	{
		return new Veci3(a.x - b.x, a.y - b.y, a.z - b.z);
	}
	public static Veci3 operator -(Veci3 a)
	{
		return new Veci3(-a.x, -a.y, -a.z);
	}
	/// <summary>
	/// Rotates in float space and then rounds each component, so the floating-point error from a
	/// quarter turn still yields exact integer steps.
	/// </summary>
	public static Veci3 operator *(Quaternion a, Veci3 b)
	{
		Vector3 vec = new Vector3(b.x, b.y, b.z);
		vec = a * vec;
		return new Veci3(Mathf.RoundToInt(vec.x), Mathf.RoundToInt(vec.y), Mathf.RoundToInt(vec.z));
	}
	public static Veci3 operator *(Veci3 a, int b)
	{
		return new Veci3(a.x * b, a.y * b, a.z * b);
	}
	public static Veci3 operator *(int a, Veci3 b)
	{
		return b * a;
	}
	/// <summary>
	/// Integer division truncates toward zero, so (-3, 3, 0) / 2 is (-1, 1, 0); a divisor of 0
	/// throws DivideByZeroException.
	/// </summary>
	public static Veci3 operator /(Veci3 a, int b)
	{
		return new Veci3(a.x / b, a.y / b, a.z / b);
	}
	/// <summary>
	/// Lexicographic order: y decides only when x ties, and z only when x and y both tie; for
	/// example, (1, 9, 9) &lt; (2, 0, 0).
	/// </summary>
	public static bool operator >(Veci3 a, Veci3 b)
	{
		if (a.x == b.x)
		{
			if (a.y == b.y)
			{
				return a.z > b.z;
			}

			return a.y > b.y;
		}

		return a.x > b.x;
	}
	public static bool operator <(Veci3 a, Veci3 b)
	{
		if (a.x == b.x)
		{
			if (a.y == b.y)
			{
				return a.z < b.z;
			}

			return a.y < b.y;
		}

		return a.x < b.x;
	}
	public int CompareTo(object obj)
	{
		// 排序用
		Veci3 other = (Veci3)obj;

		if (x == other.x)
		{
			if (y == other.y)
			{
				return z.CompareTo(other.z);
			}

			return y.CompareTo(other.y);
		}

		return x.CompareTo(other.x);
	}

	// Static methods

	/// <summary>
	/// Shorthand for writing Veci3(0, 0, 0)
	/// </summary>
	public static Veci3 zero { get {return new Veci3(0, 0, 0);}}
	/// <summary>
	/// Shorthand for writing Veci3 (1, 1, 1)
	/// </summary>
	public static Veci3 one         { get {return new Veci3 (1,1,1);} }
	/// <summary>
	/// Shorthand for writing Veci3(1, 0, 0)
	/// </summary>
	public static Veci3 right         { get {return new Veci3 (1,0,0);} }
	/// <summary>
	/// Shorthand for writing Veci3(-1, 0, 0)
	/// </summary>
	public static Veci3 left         { get {return new Veci3 (-1,0,0);} }
	/// <summary>
	/// Shorthand for writing Veci3(0, 1, 0)
	/// </summary>
	public static Veci3 up         { get {return new Veci3 (0,1,0);} }
	/// <summary>
	/// Shorthand for writing Veci3(0, -1, 0)
	/// </summary>
	public static Veci3 down     { get {return new Veci3 (0,-1,0);} }
	/// <summary>
	/// Shorthand for writing Veci3(0, 0, 1)
	/// </summary>
	public static Veci3 forward     { get {return new Veci3 (0,0,1);} }
	/// <summary>
	/// Shorthand for writing Veci3(0, 0, -1)
	/// </summary>
	public static Veci3 back         { get {return new Veci3 (0,0,-1);} }
	/// <summary>
	/// Shorthand for writing Veci3(-1, -1, -1)
	/// </summary>
	public static Veci3 invalid     { get {return new Veci3 (-1, -1, -1);} }

	public int VolumeSize { get { return x * y * z; } }
	public static int ManMag(Veci3 a)
	{
		return ManhattanMagnitude(a);
	}
	public static float SqrMag(Veci3 a)
	{
		return SqrMagnitude(a);
	}
	public static int ManhattanMagnitude(Veci3 a)
	{
		return Mathf.Abs(a.x) + Mathf.Abs(a.y) + Mathf.Abs(a.z);
	}
	public static float SqrMagnitude(Veci3 a)
	{
		return a.vector3.sqrMagnitude;
	}

	// Methods on this object

	public bool IsDirection { get { return manMag == 1; } }
	public int manMag { get { return ManMag(this); } }
	public float sqrMag { get { return SqrMag(this); } }

	public Vector3 vector3 { get { return new Vector3(x, y, z); } }
	public Vector3Int vector3Int { get { return new Vector3Int(x, y, z); } }
	public Veci2 veci2Xy { get { return new Veci2(x, y); } }
	public Veci2 veci2Xz { get { return new Veci2(x, z); } }

	public override string ToString()
	{
		return "(" + x + ", " + y + ", " + z + ")";
	}

	public static Veci3 Parse(string pos)
	{
		// 裁掉 AOI 編號
		if (pos.Contains(":"))
			pos = pos.Substring(0, pos.IndexOf(":"));

		// 格式1：(1,2,3)
		// 此處為自己家 parser 所輸出的格式
		if (pos.Contains(","))
		{
			// Comma form: empty pieces are dropped and the first three pieces are parsed as x, y
			// and z; any text from the first colon onward has already been cut off.
			char[] sep = { ',' };
			var strs = pos.Split(sep, StringSplitOptions.RemoveEmptyEntries);
			return new Veci3(int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]));
		}

		// 格式2：A1
		// 此處為自己家 parser 所輸出的格式
		if (Char.IsLetter(pos[0]))
		{
			// Letter form: the leading letters give y and the digits after them give x, both
			// stored one lower so that labels start at 0; a label made only of letters returns
			// invalid.
			int index = 0;
			while (index < pos.Length && Char.IsLetter(pos[index]))
				index++;
			if (index >= pos.Length)
				return invalid;
			int x = int.Parse(pos.Substring(index));

			// 文字作為 base-26 系統換算值，得出 y 值
			int y = 0;
			for (int i = 0; i < index; ++i)
			{
				// Reads the letters right to left so that i is the place value, with uppercase A
				// to Z counting 1 to 26. For example, in "AA10" the A at i=0 adds 1 and the A at
				// i=1 adds 26, so y is 27 and the result is (9, 26, 0).
				int letterValue = pos[index-i-1] - 64;  // 減法的順序不能對調
				y += (int)(Mathf.Pow(26, i) * letterValue);
			}

			return new Veci3(x-1, y-1, 0);
		}

		Debug.LogErrorFormat("parse error on point2d. pos:\"{0}\"", pos);
		return invalid;
	}

	public static List<Veci3> GetSizedSquare(Veci3 center, int size)
	{
		// The half-width rounds down, so size 3 and size 4 both give begin 1 and 27 cells, while
		// size 0 or 1 gives only the center; cells are added with x outermost and z innermost.
		int begin = (size - 1) / 2;
		List<Veci3> result = new List<Veci3>();
		for (int i = -begin + center.x ; i <= begin + center.x; i++)
		{
			for (int j = -begin + center.y ; j <= begin + center.y; j++)
			{
				for (int k = -begin + center.z; k <= begin + center.z; k++)
				{
					result.Add(new Veci3(i, j, k));
				}
			}
		}
		return result;
	}

	public static int Dot(Veci3 a, Veci3 b)
	{
		return a.x * b.x + a.y * b.y + a.z * b.z;
	}
	public static Veci3 Min(Veci3 a, Veci3 b)
	{
		return new Veci3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
	}
	public static Veci3 Max(Veci3 a, Veci3 b)
	{
		return new Veci3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
	}

	// 針對單位方向向量，取出他的量橫（只有一個量）
	public static int GetSignOfDir(Veci3 dir_vec)
	{
		// For a unit direction exactly one component is non-zero, so this returns +1 or -1;
		// because z is checked first, a mixed vector reports z, and the zero vector returns 0.
		if (dir_vec.z != 0)
			return dir_vec.z;
		else if (dir_vec.y != 0)
			return dir_vec.y;
		else
			return dir_vec.x;
	}

	/// <summary>
	/// Lazily yields pos offset by each direction that Dir6Util.Each supplies, with no bounds
	/// check.
	/// </summary>
	public static IEnumerable<Veci3> Adjoins6(Veci3 pos)
	{
        foreach (var each in Dir6Util.Each())
		{
			Veci3 dir_vec = GetDirVec(each);
			Veci3 adj = pos + dir_vec;
			yield return adj;
		}
	}

	public bool IsAdjoin(Veci3 pos)
	{
		// A manMag of 1 means exactly one component is ±1, so only face neighbours qualify;
		// diagonals and the same cell do not.
		return (this - pos).IsDirection;
	}

	// 方向向量
	public static Veci3 GetDirVec(eDirection6 direction)
	{
		switch (direction)
		{
			case eDirection6.Right:
				return new Veci3(1, 0, 0);
			case eDirection6.Left:
				return new Veci3(-1, 0, 0);
			case eDirection6.Up:
				return new Veci3(0, 1, 0);
			case eDirection6.Down:
				return new Veci3(0, -1, 0);
			case eDirection6.Forward:
				return new Veci3(0, 0, 1);
			case eDirection6.Back:
				return new Veci3(0, 0, -1);
		};

		return new Veci3(0, 0, 0);
	}

	// Axis 投影
	public Veci2 GetAxisProjection(int axis_idx)
	{
		// Drops the chosen axis and keeps the other two in cyclic order (y,z), (z,x), (x,y); any
		// other index logs an error and returns Veci2.zero.
		if (axis_idx == 0)  // x axis
		{
			return new Veci2(y, z);
		}
		else if(axis_idx == 1)  // y axis
		{
			return new Veci2(z, x);
		}
		else if (axis_idx == 2) // z axis
		{
			return new Veci2(x, y);
		}
		else
		{
			Debug.LogError(string.Format("Cannot access Veci3 by {0}", axis_idx));
			return Veci2.zero;
		}
	}

	// Axis vec
	public static Veci3 GetAxisDir(int axis_idx)
	{
		if (axis_idx == 0)  // x axis
		{
			return right;
		}
		else if (axis_idx == 1)  // y axis
		{
			return up;
		}
		else if (axis_idx == 2) // z axis
		{
			return forward;
		}
		else
		{
			// An unknown index logs an error but still returns right, the x axis.
			Debug.LogError(string.Format("Cannot access Veci3 by {0}", axis_idx));
			return right;
		}
	}
}
