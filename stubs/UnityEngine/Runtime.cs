// Stand-in for the Boo and UnityScript runtimes that the converted scripts call: late-bound
// member access by name (public or not), numeric and operator dispatch, coercion, and
// UnityScript's Array.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Boo.Lang
{
    /// <summary>Boo's list type; the scripts only import the namespace.</summary>
    public class List : ArrayList { }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static MemberInfo Member(object target, string name)
        {
            if (target == null) throw new NullReferenceException($"Object reference not set to an instance of an object ({name}).");
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var m = (MemberInfo)t.GetField(name, All | BindingFlags.DeclaredOnly) ?? t.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (m != null) return m;
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static object GetProperty(object target, string name) =>
            Member(target, name) is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)Member(target, name)).GetValue(target);

        public static object SetProperty(object target, string name, object value)
        {
            var m = Member(target, name);
            if (m is FieldInfo f) f.SetValue(target, Coerce(value, f.FieldType));
            else ((PropertyInfo)m).SetValue(target, Coerce(value, ((PropertyInfo)m).PropertyType));
            return value;
        }

        static bool IsNumber(object o) => o is int || o is float || o is double || o is long || o is short || o is byte || o is uint;
        static bool IsIntegral(object o) => o is int || o is long || o is short || o is byte || o is uint;

        public static object Coerce(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsArray && value is IEnumerable items)
            {
                var list = items.Cast<object>().ToList();
                var array = System.Array.CreateInstance(type.GetElementType(), list.Count);
                for (int i = 0; i < list.Count; i++) array.SetValue(Coerce(list[i], type.GetElementType()), i);
                return array;
            }
            if (type == typeof(bool)) return ToBool(value);
            if (IsNumber(value) && type.IsPrimitive) return Convert.ChangeType(value, type);
            return value;
        }

        public static bool ToBool(object o)
        {
            switch (o)
            {
                case null: return false;
                case bool b: return b;
                case string s: return s.Length > 0;
                case UnityEngine.Object u: return u;
                default: return !IsNumber(o) || Convert.ToDouble(o) != 0;
            }
        }

        public static float UnboxSingle(object o) => Convert.ToSingle(o);

        public static bool EqualityOperator(object a, object b)
        {
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
            if (a is UnityEngine.Object || b is UnityEngine.Object) return (a as UnityEngine.Object) == (b as UnityEngine.Object);
            return a == null ? b == null : a.Equals(b);
        }

        public static string op_Addition(string a, object b) => a + b;

        /// <summary>Numbers as Boo does them (int with int stays int, otherwise float); other types through their op_ methods.</summary>
        public static object InvokeBinaryOperator(string op, object a, object b)
        {
            if (IsNumber(a) && IsNumber(b))
            {
                if (IsIntegral(a) && IsIntegral(b))
                {
                    long x = Convert.ToInt64(a), y = Convert.ToInt64(b);
                    switch (op)
                    {
                        case "op_Addition": return (int)(x + y);
                        case "op_Subtraction": return (int)(x - y);
                        case "op_Multiply": return (int)(x * y);
                        case "op_Division": return (int)(x / y);
                        case "op_Modulus": return (int)(x % y);
                    }
                }
                double p = Convert.ToDouble(a), q = Convert.ToDouble(b);
                bool wide = a is double || b is double;
                switch (op)
                {
                    case "op_GreaterThan": return p > q;
                    case "op_LessThan": return p < q;
                    case "op_GreaterThanOrEqual": return p >= q;
                    case "op_LessThanOrEqual": return p <= q;
                    case "op_Equality": return p == q;
                    case "op_Inequality": return p != q;
                }
                double r = op == "op_Addition" ? p + q : op == "op_Subtraction" ? p - q : op == "op_Multiply" ? p * q
                    : op == "op_Division" ? p / q : op == "op_Modulus" ? p % q : throw new MissingMethodException(op);
                return wide ? r : (object)(float)r;
            }
            foreach (var t in new[] { a?.GetType(), b?.GetType() }.Where(t => t != null))
                foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public).Where(m => m.Name == op && m.GetParameters().Length == 2))
                {
                    var ps = m.GetParameters();
                    object x = Coerce(a, ps[0].ParameterType), y = Coerce(b, ps[1].ParameterType);
                    if (ps[0].ParameterType.IsInstanceOfType(x) && ps[1].ParameterType.IsInstanceOfType(y)) return m.Invoke(null, new[] { x, y });
                }
            throw new MissingMethodException($"{op}({a?.GetType().Name}, {b?.GetType().Name})");
        }
    }
}

namespace UnityScript.Lang
{
    /// <summary>UnityScript's dynamic array.</summary>
    public class Array : ArrayList
    {
        /// <summary>
        /// Read-only in this stub; UnityScript's own Array also lets a script assign length, which
        /// resizes the array.
        /// </summary>
        public int length => Count;
    }

    public static class UnityRuntimeServices
    {
        public static object GetProperty(object target, string name) => Boo.Lang.Runtime.RuntimeServices.GetProperty(target, name);

        /// <summary>Calls a method by name; one that returns IEnumerator on a script runs as a coroutine, as UnityScript did.</summary>
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            if (target == null) throw new NullReferenceException($"Object reference not set to an instance of an object ({name}).");
            MethodInfo m = null;
            for (var t = target.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            if (m == null) throw new MissingMethodException(target.GetType().Name, name);
            var ps = m.GetParameters();
            object r;
            try { r = m.Invoke(target, args.Select((a, i) => Boo.Lang.Runtime.RuntimeServices.Coerce(a, ps[i].ParameterType)).ToArray()); }
            catch (TargetInvocationException e) { throw e.InnerException; }
            return r is IEnumerator e2 && target is MonoBehaviour mb ? mb.StartCoroutine(e2) : r;
        }

        public class ValueTypeChange
        {
            internal object target, value;
            internal string member;
        }

        public class MemberValueTypeChange : ValueTypeChange
        {
            public MemberValueTypeChange(object target, string member, object value) { this.target = target; this.member = member; this.value = value; }
        }

        /// <summary>Writes changed value-type copies back along the member chain.</summary>
        public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
        {
            foreach (var c in changes)
            {
                if (c.value == null || !c.value.GetType().IsValueType) break;
                Boo.Lang.Runtime.RuntimeServices.SetProperty(c.target, c.member, c.value);
            }
        }
    }
}
