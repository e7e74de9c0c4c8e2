using System.Windows;
using System.Windows.Media;
using System;
using System.Collections.Generic;

namespace AlbeTix.WpfVisualTreeTools
{
	public static class VTreeTools
	{
		/// <summary>
		/// Gets all child UIElements from the visual tree of a specified DependencyObject.
		/// </summary>
		/// <typeparam name="T">The base type of the children being searched for.</typeparam>
		/// <param name="dependencyObject">The root DependencyObject to search the visual tree.</param>
		/// <returns>A collection of T elements.</returns>
		public static IEnumerable<T> FindVisualChildren<T>(DependencyObject dependencyObject) where T : DependencyObject
		{
			// Order is depth-first pre-order: each match is yielded before its own descendants, so
			// nested matches all appear, parent first.
			if (dependencyObject == null) yield break;

			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(dependencyObject, i);

				if (child != null && child is T)
					yield return (T)child;

				// Lazy recursive iterators: each level adds a nested enumerator, so very deep
				// trees cost time per item proportional to depth.
				foreach (T childOfChild in FindVisualChildren<T>(child))
					yield return childOfChild;
			}
		}

		/// <summary>
		/// Gets all child UIElements from the logical tree of a specified DependencyObject.
		/// </summary>
		/// <typeparam name="T">The base type of the children being searched for.</typeparam>
		/// <param name="dependencyObject">The root DependencyObject to search the logical tree.</param>
		/// <returns>A collection of T elements.</returns>
		public static IEnumerable<T> FindLogicalDependencyObjectChildren<T>(this DependencyObject dependencyObject) where T : DependencyObject
		{
			if (dependencyObject == null) yield break;

			// Logical children may be plain objects such as strings; only DependencyObjects are
			// yielded or descended into.
			foreach (object rawChild in LogicalTreeHelper.GetChildren(dependencyObject))
				if (rawChild is DependencyObject child)
				{
					if (child is T)
						yield return (T)child;

					foreach (T childOfChild in FindLogicalDependencyObjectChildren<T>(child))
						yield return childOfChild;
				}
		}

		/// <summary>
		/// Gets the first visual child of a specific type.
		/// </summary>
		/// <typeparam name="T">The type of child being searched for.</typeparam>
		/// <param name="initial">The DependencyObject from which to start the search down the visual tree.</param>
		/// <returns>The first visual child of type T.</returns>
		public static T FindDownVisualTree<T>(this DependencyObject initial) where T : DependencyObject
		{
			// Exact type match only: a subclass of T is skipped here and at the children, unlike
			// FindDescendant, which accepts subclasses via "is". The start element itself can be
			// returned.
			if (initial.GetType() == typeof(T))
				return (T)initial;

			// All direct children are checked before any recursion, so a match one level down wins
			// over a deeper match under an earlier sibling.
			for (int x = 0; x < VisualTreeHelper.GetChildrenCount(initial); x++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(initial, x);

				if (child.GetType() == typeof(T))
					return (T)child;
			}

			for (int x = 0; x < VisualTreeHelper.GetChildrenCount(initial); x++)
			{
				var found = FindDownVisualTree<T>(VisualTreeHelper.GetChild(initial, x));

				if (found != null)
					return (T)found;
			}

			return null;
		}

		/// <summary>
		/// Gets the first visual child of a specific type in the descendants of the provided dependency object. Uses DFS.
		/// </summary>
		/// <typeparam name="T">The type of child being searched for.</typeparam>
		/// <param name="obj">The object from which to start the search.</param>
		/// <returns>The first visual child of type T.</returns>
		public static T FindDescendant<T>(this DependencyObject obj)
		  where T : DependencyObject
		{
			// Unlike FindDownVisualTree, the start element is never returned, and a null start
			// yields null instead of throwing.
			if (obj == null)
				return default(T);

			int count = VisualTreeHelper.GetChildrenCount(obj);
			if (count == 0)
				return default(T);

			for (int i = 0; i < count; i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(obj, i);
				if (child is T)
					return (T)child;
			}

			for (int i = 0; i < count; i++)
			{
				//Recursive!!!
				var child = FindDescendant<T>(VisualTreeHelper.GetChild(obj, i));
				if (child != null)
					return child;
			}
			return null;
		}

		/// <summary>
		/// Gets the first visual descendant of type T (see FindDescendant).
		/// </summary>
		public static T GetVisualChild<T>(this DependencyObject parent) where T : DependencyObject => FindDescendant<T>(parent);

		/// <summary>
		/// Gets the element itself if it is a T, else its nearest visual ancestor of type T; null if none or if the start is null.
		/// </summary>
		public static T FindUpVisualTree<T>(this DependencyObject initial) where T : DependencyObject
			=> initial == null ? null : initial as T ?? FindParent<T>(initial);

		/// <summary>
		/// The same for plain calls: "using static VTreeTools" brings in extension methods only for the x.FindUpVisualTree&lt;T&gt;() form.
		/// </summary>
		public static T FindUpVisualTree<T>(Visual initial) where T : DependencyObject => FindUpVisualTree<T>((DependencyObject)initial);

		/// <summary>
		/// Searches for a parent of the provided DependencyObject that is of type T, or it will return null if it was not found.
		/// This call is recursive and will go up the visual tree of the UI.
		/// </summary>
		/// <typeparam name="T">Type of parent to find.</typeparam>
		/// <param name="from">The DependencyObject from which to begin the search.</param>
		/// <returns>The parent of type T, or null.</returns>
		public static T FindParent<T>(DependencyObject from) where T : class
		{
			T _parent;
			_parent = null;

			// The start element itself is never tested; only its ancestors are. GetParent walks
			// the visual tree only.
			DependencyObject tmpParent = VisualTreeHelper.GetParent(from);

			// "is" accepts subclasses and interfaces of T, so the nearest ancestor assignable to T
			// is returned.
			if (tmpParent is T)
			{
				_parent = tmpParent as T;
			}
			else if (tmpParent != null)
			{
				//The recursive call
				_parent = FindParent<T>(tmpParent);
			}

			return _parent;
		}

		/// <summary>The nearest ancestor of type T with the given name, or null.</summary>
		public static T GetFrameworkElementParentByName<T>(DependencyObject child, string name) where T : FrameworkElement
		{
			for (DependencyObject p = VisualTreeHelper.GetParent(child); p != null; p = VisualTreeHelper.GetParent(p))
				if (p is T t && t.Name == name) return t;
			return null;
		}
	}
}
