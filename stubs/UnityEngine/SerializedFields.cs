// Stand-in for Unity's serialization rules: which fields a copy or an asset carries, and "a serialized field is never null".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class SerializedFields
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		static bool IsEngineType(Type t) => t.Namespace == "UnityEngine" && t.Assembly == typeof(Object).Assembly;

		// The fields Unity would serialize: public or [SerializeField], not [NonSerialized]; every field of the stand-in's own types.
		internal static FieldInfo[] Of(Type type)
		{
			if (cache.TryGetValue(type, out FieldInfo[] found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsLiteral) continue;
					if (IsEngineType(t) || (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && CanSerialize(f.FieldType)))
						list.Add(f);
				}
			return cache[type] = list.ToArray();
		}

		internal static Type ElementType(Type t) =>
			t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		internal static bool IsPlainClass(Type t) =>
			!t.IsAbstract && !t.IsInterface && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
			&& t != typeof(string) && ElementType(t) == null && (t.IsDefined(typeof(SerializableAttribute), false) || IsEngineType(t));

		static bool CanSerialize(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			Type e = ElementType(t);
			if (e != null) return ElementType(e) == null && CanSerialize(e);
			return t.IsValueType ? IsEngineType(t) || t.IsDefined(typeof(SerializableAttribute), false) : IsPlainClass(t);
		}

		internal static object NewInstance(Type t) =>
			t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

		internal static object EmptyValue(Type t)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (ElementType(t) != null || IsPlainClass(t)) return NewInstance(t);
			return null;
		}

		// Unity's rule for assets and views: strings, lists and plain classes are never null (nested too).
		internal static void FillNulls(object target, int depth = 0)
		{
			// Filling stops after depth 7, so eight nested levels; Unity's serializer goes ten
			// levels deep.
			if (target == null || depth > 7) return;
			foreach (FieldInfo f in Of(target.GetType()))
			{
				object v = f.GetValue(target);
				if (v == null && !typeof(Object).IsAssignableFrom(f.FieldType) && (v = EmptyValue(f.FieldType)) != null) f.SetValue(target, v);
				if (v != null && IsPlainClass(f.FieldType) && !f.FieldType.IsValueType) FillNulls(v, depth + 1);
				else if (v is IList list && IsPlainClass(ElementType(f.FieldType) ?? typeof(object)))
					foreach (object item in list) FillNulls(item, depth + 1);
			}
		}
	}
}
