// Stand-in for the Unity engine: the copying behind Object.Instantiate
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Copies what the engine would serialize: public fields (not readonly, not [NonSerialized]) and
	/// [SerializeField] fields of the class and its bases; every field of the engine's own component
	/// types. References to objects inside the copied hierarchy point at their copies; other objects
	/// stay shared. [Serializable] classes, structs, arrays and List&lt;T&gt; are copied deeply.
	/// </summary>
	internal static class Cloner
	{
		const int MaxDepth = 10;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly s_Engine = typeof(Object).Assembly;

		internal static Object Instantiate(Object original, Transform parent, bool worldSpace)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject sourceRoot = original is GameObject g ? g : ((Component)original).m_GameObject;
			var components = new List<Component>();
			GameObject root = CloneObject(sourceRoot, map, components);
			root.name = sourceRoot.name + "(Clone)";
			foreach (Component source in components)
			{
				var target = (Component)map[source];
				CopyFields(source, target, source.GetType(), map, 0);
				if (source is Behaviour sb) ((Behaviour)target).m_Enabled = sb.m_Enabled;
			}

			Transform rt = root.transform;
			Transform st = sourceRoot.transform;
			if (worldSpace || parent == null)
			{
				rt.m_LocalPosition = st.position;
				rt.m_LocalRotation = st.rotation;
			}
			if (parent != null) rt.Reparent(parent, worldSpace);
			if (Host.loaded && root.activeInHierarchy && !root.isPrefab) Host.Activate(root);
			return map[original];
		}

		/// <summary>Makes the object, its transform, its components (unfilled) and its children.</summary>
		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map, List<Component> components)
		{
			var go = new GameObject(source.name);
			go.m_ActiveSelf = source.m_ActiveSelf;
			Transform t = go.ReplaceTransform(source.transform.GetType());
			t.CopyFrom(source.transform);
			map[source] = go;
			map[source.transform] = t;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform) continue;
				var copy = (Component)CreateInstance(c.GetType());
				go.Attach(copy);
				map[c] = copy;
				components.Add(c);
			}
			foreach (Transform child in source.transform.m_Children)
			{
				GameObject childCopy = CloneObject(child.m_GameObject, map, components);
				childCopy.transform.m_Parent = t;
				t.m_Children.Add(childCopy.transform);
			}
			return go;
		}

		static object CreateInstance(Type type)
		{
			if (type.IsValueType || type.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		/// <summary>The engine's own bookkeeping classes: their fields are never copied this way.</summary>
		static bool IsBase(Type t)
		{
			return t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || typeof(Transform).IsAssignableFrom(t);
		}

		static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && !IsBase(t); t = t.BaseType)
			{
				bool engine = t.Assembly == s_Engine;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (TryCopy(f.GetValue(source), f.FieldType, map, depth, out object value))
						f.SetValue(target, value);
				}
			}
		}

		static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = value;
			// A decimal field is copied here, but Unity does not serialize decimal, so a real
			// clone gets the default value.
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
				return true;
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (value != null && map.TryGetValue((Object)value, out Object mapped)) result = mapped;
				return true;
			}
			if (depth >= MaxDepth) return false;
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				if (type.GetArrayRank() != 1 || !IsSerializable(element)) return false;
				if (value == null) return true;
				var source = (Array)value;
				Array copy = Array.CreateInstance(element, source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					TryCopy(source.GetValue(i), element, map, depth + 1, out object item);
					copy.SetValue(item, i);
				}
				result = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.GetGenericArguments()[0];
				if (!IsSerializable(element)) return false;
				if (value == null) return true;
				var copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					TryCopy(item, element, map, depth + 1, out object itemCopy);
					copy.Add(itemCopy);
				}
				result = copy;
				return true;
			}
			if (!IsSerializable(type)) return false;
			// A null [Serializable] class field stays null in the copy, while Unity's serializer
			// gives the clone a new default instance instead.
			if (value == null) return true;
			if (type.IsValueType && type.Assembly == s_Engine) return true;
			// This copies by the value's runtime type, so a subclass stays a subclass, while Unity
			// serializes by the field's declared type and turns it into the base class.
			object target = CreateInstance(value.GetType());
			CopyFields(value, target, value.GetType(), map, depth + 1);
			result = target;
			return true;
		}

		static bool IsSerializable(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
			if (type.IsArray) return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(type.GetGenericArguments()[0]);
			if (type.Assembly == typeof(object).Assembly) return false;
			if (type.IsAbstract || type.IsInterface || type.IsGenericTypeDefinition || typeof(Delegate).IsAssignableFrom(type)) return false;
			return type.IsDefined(typeof(SerializableAttribute), false);
		}
	}
}
