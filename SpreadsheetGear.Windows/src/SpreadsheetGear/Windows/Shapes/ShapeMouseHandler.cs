/*
 * Decides how a press, release or cancel over a drawing shape changes shape selection and whether
 * a drag starts. A hit test stores the hit shape's id and whether the point fell on the current
 * selection; GetShape later re-reads the shape from that id, so the press and release handlers
 * rely on an earlier HitTest or SetHitAsync. On press, the handler may climb from a grouped child
 * to its parent groups, then picks a selection mode from the event's byh and byl flags and the
 * shape's selected state, or defers a Replace to release through PendingSelectionMode. Release
 * applies and clears any deferred mode; InteractiveShape forwards only some presses to this logic.
 */
using System;
using System.Threading.Tasks;
using SpreadsheetGear.Events;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Shapes
{
	internal abstract partial class ShapeMouseHandler : 暉
	{
		/// <summary>
		/// Only shapes of this type or ActivatableContainerShapeType can get activatesOnPress set;
		/// see UpdateState.
		/// </summary>
		private const ShapeType ActivatableShapeType = (ShapeType)4;

		private const ShapeType ActivatableContainerShapeType = (ShapeType)20;

		/// <summary>
		/// On press, a shape of this type stops the climb to its parent group only when ecj() is
		/// true, and allows Toggle or Add when ecg() is false.
		/// </summary>
		private const ShapeType NestedSelectableShapeType = (ShapeType)7;

		/// <summary>
		/// Holds -1 after a hit test that found nothing; the press handler re-points it at a parent
		/// group while climbing, so the release handler's GetShape returns that group.
		/// </summary>
		private int shapeId;

		private bool hitOnSelection;

		private bool activatesOnPress;

		private bool startsDrag;

		private bool wasSelected;

		/// <summary>
		/// Set during press to defer a Replace until release; cleared at the start of each handled
		/// press, after release applies it, and by 剟 when its flag is false.
		/// </summary>
		private 䪹 pendingSelectionMode;

		internal abstract Task 舀(ᡐ A_0, IShape A_1, bool A_2);

		internal ShapeMouseHandler(MouseTracker A_0, SelectionController A_1)
			: base(A_0, A_1)
		{
		}

		internal override bool 傢()
		{
			return wasSelected;
		}

		internal bool HitOnSelection
		{
			get { return hitOnSelection; }
		}

		internal void ResetPendingSelectionMode()
		{
			PendingSelectionMode = 䪹.None;
		}

		/// <summary>
		/// hitOnSelection takes priority over activatesOnPress; with neither set the result is ア.
		/// </summary>
		internal override 䈈 僻(㰟 A_0)
		{
			if (hitOnSelection)
			{
				return 䈈.ハ;
			}
			if (activatesOnPress)
			{
				return 䈈.フ;
			}
			return 䈈.ア;
		}

		internal 骼 GetShape(ᡐ A_0)
		{
			return edw().__n3acd49dc108b274cd968b1cf(A_0, shapeId);
		}

		internal override Task<bool> 兔(ᡐ A_0, 㰟 A_1)
		{
			return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37(HitTest(A_0, A_1) is not null);
		}

		internal Task<Tuple<bool, 骼>> HitTestAsync(ᡐ A_0, 㰟 A_1)
		{
			骼 shape = HitTest(A_0, A_1);
			return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37(new Tuple<bool, 骼>(shape is not null, shape));
		}

		internal Task<bool> SetHitAsync(ᡐ A_0, int A_1, bool A_2)
		{
			shapeId = A_1;
			hitOnSelection = A_2;
			return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37(A_2);
		}

		/// <summary>
		/// The first query uses the point alone and marks a hit as on the selection; only when it
		/// finds nothing is the second query, with ecl(75), tried.
		/// </summary>
		private 骼 HitTest(ᡐ A_0, 㰟 A_1)
		{
			hitOnSelection = false;
			int x = A_1.byi();
			int y = A_1.byk();
			骼 shape = edv().__nd3d5aef8d9089b9a45e08a37(x, y);
			if (shape is not null)
			{
				hitOnSelection = true;
			}
			else
			{
				shape = edv().__nd3d5aef8d9089b9a45e08a37(ecl(75), x, y);
			}
			if (shape is not null)
			{
				shapeId = shape.Ⳡ();
				// Passing false leaves startsDrag untouched and can only clear activatesOnPress,
				// never set it.
				UpdateState(shape, false);
			}
			else
			{
				shapeId = -1;
			}
			return shape;
		}

		internal override async Task 劸(ᡐ A_0, 㰟 A_1)
		{
			await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(A_0, base.劸(A_0, A_1));
			骼 shape = GetShape(A_0);
			// 舀 runs only for a shape whose cast check returns false; this handler passes true to
			// it and 匑 passes false.
			if (shape is not null && !((阷)shape).__nbc987b8a2ef6c371173c3c4c())
			{
				await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(A_0, 舀(A_0, shape.ⴹ(), true));
			}
		}

		internal override async Task 匑(ᡐ A_0, 㰟 A_1)
		{
			await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(A_0, base.匑(A_0, A_1));
			骼 shape = GetShape(A_0);
			if (shape is not null && !((阷)shape).__nbc987b8a2ef6c371173c3c4c())
			{
				await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(A_0, 舀(A_0, shape.ⴹ(), false));
			}
		}

		internal override async Task<攥> 冭(ᡐ A_0, 㰟 A_1)
		{
			攥 result = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<攥>(A_0, base.冭(A_0, A_1));
			骼 shape = GetShape(A_0);
			// With no shape, or with both ecg() and ecj() false, the base result is returned
			// unchanged.
			if (shape is null || !ecg() && !ecj())
			{
				return result;
			}
			ResetPendingSelectionMode();
			馱 selection = edu().ㅥ();
			while (shape.ⲇ().IsChild)
			{
				IShape parent = shape.ⲇ().ParentGroup;
				// Climbing stops as soon as a parent group is already in the selection.
				if (selection.__nd4fe012e34da90638e4e5613(parent, false))
				{
					break;
				}
				int parentId = parent.ID;
				骼 parentShape = edw().__n3acd49dc108b274cd968b1cf(A_0, parentId);
				// The stop rules below apply only when the parent's check is true; otherwise the
				// climb moves on to the parent.
				if (((阷)parentShape).__nbc987b8a2ef6c371173c3c4c())
				{
					if (!A_1.byh() && !A_1.byl() || selection.__nd3d5aef8d9089b9a45e08a37(parent))
					{
						if (shape.__n9139585261fde91a8abefa0e() == NestedSelectableShapeType)
						{
							if (ecj())
							{
								break;
							}
						}
						else if (!ecj())
						{
							if (ecg() && A_1.byo() == 1)
							{
								PendingSelectionMode = 䪹.Replace;
							}
							break;
						}
					}
				}
				// Keeping shapeId in step with shape makes later GetShape calls return the group
				// chosen here.
				shapeId = parentId;
				shape = parentShape;
			}
			shape.潇();
			wasSelected = ((阷)shape).__nbc987b8a2ef6c371173c3c4c();
			UpdateState(shape, true);
			try
			{
				// When all these conditions hold and cwc succeeds, the shape alone becomes the
				// selection and the method returns without starting a drag.
				if (!hitOnSelection && !A_1.byh() && !A_1.byl() && ecg() && activatesOnPress)
				{
					if (!await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(A_0, ecf().cwc(A_0)))
					{
						return result;
					}
					await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(A_0, edw().__n3acd49dc108b274cd968b1cf(A_0));
					await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(A_0, edu().fne(A_0, shape.ⴹ(), 䪹.Replace, 䩠.None, __nd7c2d6609dfc1f24263e80b6.All));
					await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(A_0, edu().fnq(A_0));
					await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(A_0, ecf().cvx(A_0, 䍬.Shape));
					return result;
				}
				if (shape.__n796d19cfee394d00c0e2d24e())
				{
					return result;
				}
				if (!await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(A_0, ecf().cwc(A_0)))
				{
					return result;
				}
				await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(A_0, edw().__n3acd49dc108b274cd968b1cf(A_0));
				// When byo() is 2 no selection change is made; ShapeExplorer opens only if ecg()
				// and AllowShapeExplorer are true.
				if (A_1.byo() == 2)
				{
					if (ecg() && eca().AllowShapeExplorer)
					{
						eca("ShapeExplorer");
					}
					return result;
				}
				if (PendingSelectionMode == 䪹.None)
				{
					䪹 mode = 䪹.None;
					䩠 timing = 䩠.None;
					bool selected = ((阷)shape).__nbc987b8a2ef6c371173c3c4c();
					bool modifier = A_1.byh() || A_1.byl();
					// Example: with ecg() true and byh or byl set, a selected shape gets a
					// deferred Toggle and an unselected one gets Add; with neither flag, only an
					// unselected shape gets Replace, so pressing a selected shape leaves the
					// selection as it is.
					if (ecg())
					{
						if (modifier)
						{
							if (selected)
							{
								mode = 䪹.Toggle;
								timing = 䩠.Deferred;
							}
							else
							{
								mode = 䪹.Add;
							}
						}
						else if (!selected)
						{
							mode = 䪹.Replace;
						}
					}
					else if (modifier && ecj() && shape.__n9139585261fde91a8abefa0e() == NestedSelectableShapeType)
					{
						if (selected)
						{
							mode = 䪹.Toggle;
							timing = 䩠.Deferred;
						}
						else
						{
							mode = 䪹.Add;
						}
					}
					else if (!selected)
					{
						mode = 䪹.Replace;
					}
					if (mode != 䪹.None)
					{
						await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(A_0, edu().fne(A_0, shape.ⴹ(), mode, timing, __nd7c2d6609dfc1f24263e80b6.All));
					}
					if (ecj())
					{
						await edu().fnq(A_0);
						wasSelected = ((阷)shape).__nbc987b8a2ef6c371173c3c4c();
					}
				}
				// startsDrag comes from the UpdateState(shape, true) call made earlier in this
				// method.
				if (ecg() && !A_1.byh() && !A_1.byl() && startsDrag)
				{
					攥 drag = edu().fnc();
					drag.eca(this);
					result = drag;
				}
				return result;
			}
			finally
			{
				// Runs on every exit from the try block, including the early returns.
				shape.潇();
			}
		}

		internal override async Task<攥> 分(ᡐ A_0, 㰟 A_1)
		{
			攥 result = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<攥>(A_0, base.分(A_0, A_1));
			// The deferred mode is applied with Deferred timing and None for the last argument,
			// then cleared so a later release cannot apply it again.
			if (PendingSelectionMode != 䪹.None)
			{
				骼 shape = GetShape(A_0);
				await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(A_0, edu().fne(A_0, shape.ⴹ(), PendingSelectionMode, 䩠.Deferred, __nd7c2d6609dfc1f24263e80b6.None));
				ResetPendingSelectionMode();
			}
			if (await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(A_0, edu().fnq(A_0)))
			{
				A_1.bya(true);
			}
			return result;
		}

		internal override bool 卪(㰟 A_0)
		{
			// Returns true unless fmz() reports true, in which case fnr decides.
			if (edu().fmz())
			{
				return edu().fnr();
			}
			return true;
		}

		internal override async Task 剟(ᡐ A_0, bool A_1)
		{
			if (!A_1)
			{
				await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(A_0, edu().fnr(A_0));
				ResetPendingSelectionMode();
			}
		}

		private 䪹 PendingSelectionMode
		{
			get { return pendingSelectionMode; }
			set { pendingSelectionMode = value; }
		}

		/// <summary>
		/// A_1 is true only from the press handler; only then are startsDrag and activatesOnPress
		/// set, while a non-activatable type clears activatesOnPress either way.
		/// </summary>
		private void UpdateState(骼 A_0, bool A_1)
		{
			if (A_1)
			{
				startsDrag = !A_0.__nddb00664ff8c7c4d4cb34d6e();
			}
			ShapeType shapeType = A_0.__n9139585261fde91a8abefa0e();
			if (shapeType == ActivatableShapeType || shapeType == ActivatableContainerShapeType)
			{
				if (A_1)
				{
					activatesOnPress = !A_0.__nb41abe4c845720c436dd2e2b();
				}
			}
			else
			{
				activatesOnPress = false;
			}
		}

		internal abstract class InteractiveShape : ShapeMouseHandler
		{
			private bool unselectedOnPress;

			internal InteractiveShape(MouseTracker A_0, SelectionController A_1)
				: base(A_0, A_1)
			{
			}

			internal override bool 參()
			{
				return unselectedOnPress;
			}

			internal override 䈈 僻(㰟 A_0)
			{
				return 䈈.ス;
			}

			/// <summary>
			/// Press kinds always reach the base logic; Activate reaches it only when the shape's
			/// check is true and records the opposite in unselectedOnPress; other kinds or a
			/// missing shape return 攥.eby.
			/// </summary>
			internal override Task<攥> 冭(ᡐ A_0, 㰟 A_1)
			{
				unselectedOnPress = false;
				骼 shape = GetShape(A_0);
				if (shape is not null)
				{
					bool flag;
					switch (A_1.bye())
					{
					case var k when k == ᡐ.__nd3d5aef8d9089b9a45e08a37.Press:
						flag = true;
						break;
					case var k when k == ᡐ.__nd3d5aef8d9089b9a45e08a37.Activate:
						flag = ((阷)shape).__nbc987b8a2ef6c371173c3c4c();
						unselectedOnPress = !((阷)shape).__nbc987b8a2ef6c371173c3c4c();
						break;
					default:
						flag = false;
						break;
					}
					if (flag)
					{
						return base.冭(A_0, A_1);
					}
				}
				return 攥.eby;
			}
		}
	}
}
