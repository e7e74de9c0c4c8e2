/*
 * Builds a chain of WPF transforms in a TransformGroup, where children are applied in the order
 * they were added. It maps single points and arrays of points through the chain. Rotate, Scale and
 * Translate skip identity values. Before appending, each one gets a transform object from a helper
 * that reuses the cached instance only while it is absent from the group. Reset clears the chain
 * but keeps the cached objects for reuse.
 */
using Matrix = System.Windows.Media.Matrix;
using System;
using System.Text;
using System.Windows.Media;

using SpreadsheetGear.Drawing;

namespace SpreadsheetGear.Windows.Wpf.Drawing
{
	class TransformGroupInternalWindowsWpf : TransformInternal
	{
		TransformGroup _transformGroup;
		RotateTransform _rotateTransform;
		ScaleTransform _scaleTransform;
		TranslateTransform _translateTransform;

		internal TransformGroupInternalWindowsWpf()
		{
			this._transformGroup = new TransformGroup();
		}

		internal TransformGroup TransformGroup { get { return this._transformGroup; } }

		/// <summary>
		/// Each added transform is appended after the existing ones, so it applies after them.
		/// </summary>
		internal void AddTransform(Transform transform)
		{
			this._transformGroup.Children.Add(transform);
		}

		internal void AddTransform(Matrix m)
		{
			System.Windows.Media.MatrixTransform t = new System.Windows.Media.MatrixTransform();
			t.Matrix = m;
			AddTransform(t);
		}

		internal override void Dispose()
		{
			this._transformGroup = null;
			this._rotateTransform = null;
			this._scaleTransform = null;
			this._translateTransform = null;
		}

		/// <summary>
		/// After a reset, the cached rotate, scale and translate objects are no longer in the
		/// group. The next call of each kind therefore reuses its cached object instead of
		/// allocating a new one.
		/// </summary>
		internal override void Reset()
		{
			this._transformGroup.Children.Clear();
		}

		internal override void Rotate(double angle)
		{
			// The rotate object is reused only while it is not already in the chain, so a second
			// call adds its own entry and leaves the first one's angle alone.
			if (angle != 0)
			{
				RotateTransform();
				this._rotateTransform.Angle = angle;
				this._rotateTransform.CenterX = 0;
				this._rotateTransform.CenterY = 0;
				AddTransform(this._rotateTransform);
			}
		}

		internal override void Rotate(double angle, double x, double y)
		{
			if (angle != 0)
			{
				RotateTransform();
				this._rotateTransform.Angle = angle;
				this._rotateTransform.CenterX = x;
				this._rotateTransform.CenterY = y;
				AddTransform(this._rotateTransform);
			}
		}

		/// <summary>
		/// A scale of 1, 1 is skipped. Scaling is about the origin.
		/// </summary>
		internal void Scale(double x, double y)
		{
			if (x != 1 || y != 1)
			{
				ScaleTransform();
				this._scaleTransform.CenterX = 0;
				this._scaleTransform.CenterY = 0;
				this._scaleTransform.ScaleX = x;
				this._scaleTransform.ScaleY = y;
				AddTransform(this._scaleTransform);
			}
		}

		/// <summary>
		/// A zero offset is skipped. As with rotation, the translate object is reused only while it
		/// is not already in the chain.
		/// </summary>
		internal override void Translate(double x, double y)
		{
			if (x != 0 || y != 0)
			{
				TranslateTransform();
				this._translateTransform.X = x;
				this._translateTransform.Y = y;
				AddTransform(this._translateTransform);
			}
		}

		/// <summary>
		/// With an empty group, the point comes back unchanged.
		/// </summary>
		internal override void Transform(double sourceX, double sourceY, out double x, out double y)
		{
			System.Windows.Point p = this._transformGroup.Transform(new System.Windows.Point(sourceX, sourceY));
			x = p.X;
			y = p.Y;
		}

		/// <summary>
		/// The array is overwritten in place, and each point is converted to a WPF point and back.
		/// </summary>
		internal override void Transform(PointF[] points)
		{
			for (int i = 0; i < points.Length; i++)
				points[i] = WpfUtilsInternal.Convert(this._transformGroup.Transform(WpfUtilsInternal.Convert(points[i])));
		}

		/// <summary>
		/// For example, the first Rotate creates an object and adds it. A second Rotate finds it
		/// already in the group, so it creates another, and both angles stay in the chain.
		/// </summary>
		void RotateTransform()
		{
			if (this._rotateTransform == null || this._transformGroup.Children.Contains(this._rotateTransform))
				this._rotateTransform = new RotateTransform();
		}

		void ScaleTransform()
		{
			if (this._scaleTransform == null || this._transformGroup.Children.Contains(this._scaleTransform))
				this._scaleTransform = new ScaleTransform();
		}

		void TranslateTransform()
		{
			if (this._translateTransform == null || this._transformGroup.Children.Contains(this._translateTransform))
				this._translateTransform = new TranslateTransform();
		}
	}
}
