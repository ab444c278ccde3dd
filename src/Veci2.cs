using System;
using System.Collections.Generic;
#if UNITY
using UnityEngine;
using Random = UnityEngine.Random;
#else
using Vector3 = PtStandard.Vec3;
using Random = System.Random;
#endif

[Serializable]
public struct Veci2 : System.IComparable, System.IEquatable<Veci2> {
    // 水平面に対するX, Z平面を扱う
    public int x, z;
    //2D時にすっきり書きたいだけ
    public int y { get { return z; } set { z = value; } }

    public Veci2(int x_, int z_) {
        x = x_;
        z = z_;
    }

    public static Veci2 MaxValue {
        get { return new Veci2(Int32.MaxValue, Int32.MaxValue); }
    }

    public static Veci2 MinValue {
        get { return new Veci2(Int32.MinValue, Int32.MinValue); }
    }

    public static Veci2 FloorWithXy(Vector3 vec) {
        return new Veci2(Mathf.FloorToInt(vec.x), Mathf.FloorToInt(vec.y));
    }

    public static Veci2 RoundWithXy(Vector3 vec) {
        return new Veci2(Mathf.RoundToInt(vec.x), Mathf.RoundToInt(vec.y));
    }   

#if UNITY
    public static Veci2 MakeWithXy(Vector3Int vec) {
        return new Veci2(vec.x, vec.y);
    }

    public static Veci2 MakeWithXz(Vector3Int vec) {
        return new Veci2(vec.x, vec.z);
    }

    public static Veci2 MakeWithXy(Vector2Int vec) {
        return new Veci2(vec.x, vec.y);
    }
#endif

    public bool Equals(Veci2 obj) {
        return x == obj.x && z == obj.z;
    }

    public override bool Equals(System.Object obj) {
        if (!(obj is Veci2)) { return false; }
        Veci2 p2 = (Veci2)obj;
        if ((object)p2 == null) {
            return false;
        }
        return this == p2;
    }

    public override int GetHashCode() {
        return x.GetHashCode() ^ z.GetHashCode();
    }

    public static bool operator ==(Veci2 a, Veci2 b) {
        return a.x == b.x && a.z == b.z;
    }

    public static bool operator !=(Veci2 a, Veci2 b) {
        return !(a == b);
    }

    public static bool IsValidCell(Veci2 p) {
        return p.x >= 0 && p.z >= 0;
    }

    public Quaternion lookRotation {
        get { return Quaternion.LookRotation(vector3Xz); }
    }

    public static Veci2 operator +(Veci2 a, Veci2 b) {
        return new Veci2(a.x + b.x, a.z + b.z);
    }

    public static Veci2 operator -(Veci2 a, Veci2 b) {
        return new Veci2(a.x - b.x, a.z - b.z);
    }

    public static Veci2 operator -(Veci2 a) {
        return new Veci2(-a.x, -a.z);
    }

    public static Veci2 operator *(Quaternion a, Veci2 b) {
        Vector3 vec = new Vector3(b.x, 0, b.z);
        vec = a * vec;

        return new Veci2(Mathf.RoundToInt(vec.x), Mathf.RoundToInt(vec.z));
    }
    public static Veci2 operator *(Veci2 a, int b) {
        return new Veci2(a.x * b, a.z * b);
    }

    public static Veci2 operator *(int a, Veci2 b)
    {
        return b * a;
    }

    public static Veci2 operator /(Veci2 a, int b) {
        return new Veci2(a.x / b, a.z / b);
    }

    public static bool operator >(Veci2 a, Veci2 b)
    {
        if (a.x == b.x) return a.z > b.z;
        return a.x > b.x;
    }

    public static bool operator <(Veci2 a, Veci2 b)
    {
        if (a.x == b.x) return a.z < b.z;
        return a.x < b.x;
    }

    public int CompareTo(System.Object obj) {
        Veci2 point1 = (Veci2)obj;
        return this.x == point1.x ? z.CompareTo(point1.z) : x.CompareTo(point1.x);
    }

    public static Veci2 zero {
        get { return new Veci2(0, 0); }
    }

    public static Veci2 one {
        get { return new Veci2(1, 1); }
    }

    public static Veci2 forward {
        get { return new Veci2(0, 1); }
    }

    public static Veci2 back {
        get { return new Veci2(0, -1); }
    }

    public static Veci2 left {
        get { return new Veci2(-1, 0); }
    }

    public static Veci2 right {
        get { return new Veci2(1, 0); }
    }

    public static Veci2 invalid {
        get { return new Veci2(-1, -1); }
    }

    public int AreaSize {
        get { return x * y; }
    }

    public static int ManMag(Veci2 a) {
        return ManhattanMagnitude(a);
    }

    public static float SqrMag(Veci2 a) {
        return SqrMagnitude(a);
    }

    public static int ManhattanMagnitude(Veci2 a) {
        return Mathf.Abs(a.x) + Mathf.Abs(a.z);
    }

    public static float SqrMagnitude(Veci2 a) {
        return a.vector3Xz.sqrMagnitude;
    }

    // 上下左右、ただ一つの方向
    public bool IsDirection {
        get { return manMag == 1; }
    }

    // 八方向（上下左右、斜め
    public bool IsDirection8 {
        get { return manMag == 1 || (Mathf.Abs(x) == Mathf.Abs(z) && Mathf.Abs(x) == 1); }
    }
    // マンハッタン距離
    public int manMag {
        get { return ManMag(this); }
    }

    public float sqrMag {
        get { return SqrMag(this); }
    }

    public Vector3 vector3Xz { get { return new Vector3(x, 0f, z); } }
    public Vector3 vector3XzHex {
        get {
            float x_ = (z % 2 == 0) ? this.x : this.x - 0.5f;
            float z_ = Mathf.Sqrt(3) * 0.5f * z;
            return new Vector3(x_, 0, z_);
        }
    }
    public Vector3 vector3XyHex {
        get {
            float x_ = (z % 2 == 0) ? x : x - 0.5f;
            float y_ = Mathf.Sqrt(3) * 0.5f * z;
            return new Vector3(x_, y_, 0f);
        }
    }
    public Vector3 vector3Xy { get { return new Vector3(x, z, 0f); } }
#if UNITY
    public Vector3Int vector3IntXy { get { return new Vector3Int(x, z, 0); } }
#endif
    public Veci3 veci3Xy {
        get { return new Veci3(x, y, 0); }
    }
    public Veci3 veci3Xz {
        get { return new Veci3(x, 0, z); }
    }

    public eDirection direction {
        get { return GetDirection(this); }
    }
    public eDirection direction8 {
        get { return GetDirection8(this); }
    }

    public static eDirection GetDirection(Veci2 dir) {
        if(dir == new Veci2(0, 1)) {
            return eDirection.Forward;
        } else if (dir == new Veci2(0, -1)) {
            return eDirection.Back;
        } else if (dir == new Veci2(-1, 0)) {
            return eDirection.Left;
        } else if (dir == new Veci2(1, 0)) {
            return eDirection.Right;
        }else {
            return eDirection.Size;
        }
    }

    public static eDirection GetDirection8(Veci2 dir) {
        if (dir.IsDirection) {
            return GetDirection(dir);
        }else {
            if(dir == new Veci2(1,1)) {
                return eDirection.A45;
            }else if (dir == new Veci2(-1, 1)) {
                return eDirection.A135;
            }else if (dir == new Veci2(-1, -1)) {
                return eDirection.A225;
            }else if (dir == new Veci2(1, -1)) {
                return eDirection.A315;
            }

            return eDirection.Size8;
        }
    }
    
    public static eDirection GetDirection(Vector3 dir) {
        float angle = Vector3.Angle(dir, Vector3.forward);

        if (angle > 135) {
            return eDirection.Back;
        }else if (angle < 45) {
            return eDirection.Forward;
        }else {
            if (Vector3.Dot(dir, Vector3.right) > 0)
                return eDirection.Right;
            return eDirection.Left;
        }
    }

    public override string ToString() {
        return "(" + x.ToString() + ", " + z.ToString() + ")";
    }

    // 前を向いていると想定した時の、ローカル空間におけるベクトルを返す。
    public static Veci2 GetDirVec(eDirection direction) {
        if (!DirUtil.IsDirection(direction)) {
            Debug.LogFormat("direction[{0}] is not a Direction", direction);
        }
        switch (direction) {
            case eDirection.Forward:
                return new Veci2(0, 1);
            case eDirection.Back:
                return new Veci2(0, -1);
            case eDirection.Left:
                return new Veci2(-1, 0);
            case eDirection.Right:
                return new Veci2(1, 0);
            default:
                return new Veci2(0, 0);
        }
    }

    public static Veci2 GetDirVec8(eDirection direction) {
        if (DirUtil.IsDirection(direction)) {
            return GetDirVec(direction);
        }

        switch (direction) {
            case eDirection.A45:
                return new Veci2(1, 1);
            case eDirection.A135:
                return new Veci2(-1, 1);
            case eDirection.A225:
                return new Veci2(-1, -1);
            case eDirection.A315:
                return new Veci2(1, -1);
            default:
                return new Veci2(0, 0);
        }
    }

    public static Veci2 GetDirVec(int direction) {
        return GetDirVec((eDirection)direction);
    }


    public Veci2 GetDirVec() {
        int z_abs = Mathf.Abs(z);
        int x_abs = Mathf.Abs(x);

        if (x_abs > z_abs) {
            return new Veci2(x / x_abs, 0);
        }else {
            return new Veci2(0, System.Math.Sign(z));
        }
    }

    public enum eDomainMark {
        Uncheck,
        Inner,
        Border,
        Outer,
    }

#region  string_convert
    /// <summary>
    /// A1, B12などから（x, y)への変換も担う
    /// </summary>
    public static Veci2 Parse(string pos) {
        if (pos.Contains(":")) {
            pos = pos.Substring(0, pos.IndexOf(":"));
        }
        if (pos.Contains(",")) {
            char[] sep = new char[] { ',' };
            string[] splits = pos.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            return new Veci2(int.Parse(splits[0]), int.Parse(splits[1]));
        }
        if (Char.IsLetter(pos[0])) {
            int i = 0;
            while (i < pos.Length && Char.IsLetter(pos[i])) i++;
            if (i >= pos.Length) { return Veci2.invalid; }

            int row = int.Parse(pos.Substring(i));
            int col = 0;
            for (int j = 0; j < i; j++) {
                //AA = 26 + 1 => 27.
                //AAA = 676 + 26 + 1 => 703
                col += (int)(Mathf.Pow(26, j) * (pos[i - j - 1] - /*'A'*/ 64));
            }
            return new Veci2(row - 1, col - 1);
        }
        Debug.LogErrorFormat("parse error on point2d. pos:\"{0}\"", pos);
        return Veci2.invalid;
    }
#endregion

    //centerから、半径size-1の正方形の要素を返す
    public static List<Veci2> GetSizedSquare(Veci2 center, int size) {
        int dis_center = (size - 1) / 2;

        var list = new List<Veci2>();
        for (int x = -dis_center + center.x; x <= dis_center + center.x; x++) {
            for (int z = -dis_center + center.z; z <= dis_center + center.z; z++) {
                list.Add(new Veci2(x, z));
            }
        }

        return list;
    }

    // centerと同位置も含む、パフォーマンス的に重い処理なので気をつけて使う
    public static List<Veci2> GatherManhattanRange(int max_dis, Veci2 center) {
        List<Veci2> list = new List<Veci2>();
        list.Add(center);
        if (max_dis == 0) return list;

        if (max_dis == 1) {
            foreach (eDirection dir in DirUtil.Each()) {
                list.Add(center + Veci2.GetDirVec(dir));
            }
            return list;
        }
        for (int x = -max_dis; x <= max_dis; x++) {
            for (int y = -max_dis; y <= max_dis; y++) {
                Veci2 pos = new Veci2(x, y);
                if (pos.manMag > 0 && pos.manMag <= max_dis) {
                    list.Add(center + pos);
                }
            }
        }
        list.Sort((a, b) => { return (a - center).manMag - (b - center).manMag; });
        return list;
    }

    public static int Dot(Veci2 a, Veci2 b) {
        return a.x * b.x + a.z * b.z;
    }

    public static Veci2 Min(Veci2 a, Veci2 b) {
        return new Veci2(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y));
    }
    public static Veci2 Max(Veci2 a, Veci2 b) {
        return new Veci2(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y));
    }

    //右か左か
    public static int GetSignOfDir(Veci2 dir_vec) {
        return dir_vec.x == 0 ? dir_vec.z : dir_vec.x;
    }

    public static IEnumerable<Veci2> Adjoins4(Veci2 pos) {
        foreach (eDirection dir in DirUtil.Each()) {
            Veci2 v = pos + GetDirVec(dir);
            yield return v;
        }
    }

    public bool IsAdjoin(Veci2 pos) {
        return (this - pos).IsDirection;
    }

    /// <summary>
    /// 境界線と外を塗りつぶして、内部のみを正規化した配列として返す。
    /// </summary>
    public static List<Veci2> MakeInnerDomainFromPerimeter(List<Veci2> perimeter) {
        var domain = Recti.MakeBounds(perimeter);
        var arr = new eDomainMark[domain.Size.x, domain.Size.z];

        foreach (var perimeter_p in perimeter) {
            int x = perimeter_p.x - domain.Min.x;
            int y = perimeter_p.z - domain.Min.z;
            arr[x, y] = eDomainMark.Border;
        }

        //左上から右下への斜めに判定するアルゴリズムなので、左上、左から走査しているはず
        for (int i = 1; i < domain.Size.x - 1; i++) {
            for (int j = 1; j < domain.Size.z - 1; j++) {
                if (arr[i, j] == eDomainMark.Uncheck
                    && arr[i - 1, j] == eDomainMark.Border
                    && arr[i, j - 1] == eDomainMark.Border
                ) {
                    FillDomainInnerRecur(ref arr, i, j, 0);

                    //一つ閉じた領域が見つかった時点で完了
                    goto filled;
                }
            }
        }

        filled:
        var list = new List<Veci2>();
        for(int i = 0; i < domain.Size.x; i++) {
            for (int j = 0; j < domain.Size.z; j++) {
                if(arr[i,j] == eDomainMark.Inner) {
                    list.Add(domain.Min + new Veci2(i, j));
                }
            }
        }

        return list;
    }

    private static void FillDomainInnerRecur(ref eDomainMark[,] cells, int i, int j, int recur) {
        if (recur >= 100) {
            Debug.LogErrorFormat($"too many recur at [{i},{j}].");
            return;
        }

        if(i >= cells.GetLength(0) || j >= cells.GetLength(1)) {
            Debug.LogError($"Unexpected out of range. [{i}, {j}]");
            return;
        }

        var cell_mark = cells[i, j];
        if (cell_mark == eDomainMark.Inner || cell_mark == eDomainMark.Border) {
            return;
        }

        if (cell_mark == eDomainMark.Uncheck) {
            cells[i, j] = eDomainMark.Inner;

            foreach (var dir in DirUtil.Each()) {
                var dir_vec = Veci2.GetDirVec(dir);
                FillDomainInnerRecur(ref cells, i + dir_vec.x, j + dir_vec.z, recur + 1);
            }

        } else {
            Debug.LogError($"Unexpected. cell:{cell_mark} at[{i},{j}]. recor:{recur}.");
            return;
        }
    }

    
    public static Veci2 Clamp(Veci2 val, Veci2 min, Veci2 max) {
        return new Veci2(Mathf.Clamp(val.x, min.x, max.x), Mathf.Clamp(val.y, min.y, max.y));
    }
}
