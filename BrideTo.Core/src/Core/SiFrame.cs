/*
 * Defines the frames attached to stack entries and chained through PrevFrame: a base frame, a
 * frame holding error-handling resume state, end frames whose OnEnd either raises a stored error
 * or branches to a statement, and loop frames that assign values to names one pass at a time. Each
 * class has two serialization routes. The SerializationInfo route uses the protected constructor
 * and GetObjectDef, reached through GetObjectData. The Ser route uses the Ser constructor and
 * GetObjectData(Ser). Loop frames take a reference to their values when built or loaded and give
 * it up in OnPop. OnFor is called once per pass until it returns true.
 */
using System;
using System.Runtime.Serialization;
using BrideTo.Data;
using BrideTo.Data.Extensions;

namespace BrideTo.Core {
	/// <summary>
	/// Base of the frames pushed with a stack entry and linked through PrevFrame. Each subclass
	/// writes its fields in both serializers under the same keys it reads back.
	/// </summary>
	[Serializable]										
	[Ser(14, @"C:\Users\devuser\source\repos\ElveNo\APL64\NetCore\Engine\BrideTo.Core\State\SIFrame.cs")]     
	internal class SiFrame: ISerializable {
		/// <summary>
		/// Deserializing constructor for the SerializationInfo route. Subclasses chain to it, so
		/// PrevFrame is restored before their own fields.
		/// </summary>
		protected SiFrame(SerializationInfo info, StreamingContext context) {	
			PrevFrame = (SiFrame)info.GetValue("PrevFrame", typeof(SiFrame));		
		}                                                                            
		/// <summary>
		/// ISerializable entry point. It forwards to the virtual GetObjectDef, so overrides add
		/// their fields after the base ones by calling base first.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {   
			GetObjectDef(info, context);                                                    
		}                                                                            
		public virtual void GetObjectDef(SerializationInfo info, StreamingContext context) {  
			info.AddValue("PrevFrame", PrevFrame);			
        }                                                                            
        /// <summary>
        /// Ser counterpart of the deserializing constructor. Its keys must match those written by
        /// GetObjectData(Ser).
        /// </summary>
        internal SiFrame(Ser ser) {	
			PrevFrame = ser.GetValue<SiFrame>("PrevFrame");		
		}                                                                            
		/// <summary>
		/// Overrides call this first, so PrevFrame is written before any subclass field.
		/// </summary>
		internal virtual void GetObjectData(Ser ser) {   
			ser.AddValue("PrevFrame", PrevFrame);			
        }                                                                            
		/// <summary>
		/// Used by subclasses that build a new frame. PrevFrame stays null until it is set from
		/// outside.
		/// </summary>
		protected SiFrame() {
		}
		/// <summary>
		/// Link to the next frame in the chain. It is serialized with the frame, so a saved chain
		/// is restored as a whole.
		/// </summary>
		internal SiFrame PrevFrame {  get; set; }

		/// <summary>
		/// Hook run when the frame is popped. The base does nothing; the loop frames call it before
		/// releasing what they hold.
		/// </summary>
		internal virtual void OnPop(Apl apl) {}
    }

	/// <summary>
	/// Carries error-handling state as fields: a context, the statement to resume at, a Dm value, a
	/// branch line and a resume value.
	/// </summary>
	[Serializable]										
	[Ser(11, @"C:\Users\devuser\source\repos\ElveNo\APL64\NetCore\Engine\BrideTo.Core\State\SiFrameEs.cs")]     
	internal class SiFrameEs: SiFrame {
		internal EsContext Context;
		internal int ResumeStmt;
		internal Aval Dm;
		internal int BranchLine;
		internal Aval ResumeAval;
		/// <summary>
		/// Reads the fields in the same order and under the same keys that GetObjectDef writes
		/// them.
		/// </summary>
		protected SiFrameEs(SerializationInfo info, StreamingContext context) : base(info,context) {	
			// Context is stored as an int and cast back to the enum.
			Context = (EsContext)info.GetInt32("Context");		
			ResumeStmt = info.GetInt32("ResumeStmt");		
			Dm = info.GetAval("Dm");		
			BranchLine = info.GetInt32("BranchLine");		
			ResumeAval = info.GetAval("ResumeAval");		
		}                                                                            
		public override void GetObjectDef(SerializationInfo info, StreamingContext context) {   
            base.GetObjectDef(info, context);                                                    
			info.AddValue("Context", Context);			
			info.AddValue("ResumeStmt", ResumeStmt);			
			info.AddValue("Dm", Dm);			
			info.AddValue("BranchLine", BranchLine);			
			info.AddValue("ResumeAval", ResumeAval);			
        }                                                                            
        internal SiFrameEs(Ser ser) : base(ser) {	
			Context = (EsContext)ser.GetInt32("Context");		
			ResumeStmt = ser.GetInt32("ResumeStmt");		
			Dm = ser.GetAval("Dm");		
			BranchLine = ser.GetInt32("BranchLine");		
			ResumeAval = ser.GetAval("ResumeAval");		
		}                                                                            
		internal override void GetObjectData(Ser ser) {   
            base.GetObjectData(ser);                                                    
			// Context goes out as an int so the Ser constructor can cast it back to EsContext.
			ser.AddInt32("Context", (int)Context);			
			ser.AddInt32("ResumeStmt", ResumeStmt);			
			ser.AddValue("Dm", Dm);			
			ser.AddInt32("BranchLine", BranchLine);			
			ser.AddValue("ResumeAval", ResumeAval);			
        }                                                                            

		/// <summary>
		/// Builds a frame with every field at its default; values are assigned later through the
		/// internal fields.
		/// </summary>
		internal SiFrameEs():base() {} 
		internal override void OnPop(Apl apl) {
		}
		#pragma warning disable S4487
		public override string ToString() {
			return "SiFrameEs";
		}
	}

	/// <summary>
	/// Base of frames with an end action. OnEnd does nothing here; the two subclasses either raise
	/// an error or branch.
	/// </summary>
	[Serializable]										
	[Ser(12, @"C:\Users\devuser\source\repos\ElveNo\APL64\NetCore\Engine\BrideTo.Core\State\SiFrameFinal.cs")]     
	internal  class SiFrameFinal: SiFrame {
		protected SiFrameFinal(SerializationInfo info, StreamingContext context) : base(info,context) {	
		}
		#pragma warning restore S1186 
		internal SiFrameFinal(Ser ser) : base(ser) {	
		}                                                                            
		internal override void GetObjectData(Ser ser) {   
            base.GetObjectData(ser);                                                    
        }                                                                            
		internal SiFrameFinal():base() {}
		internal virtual void OnEnd(Apl apl) {
		}
		#pragma warning disable S4487
		public override string ToString() {
			return "SiFrameFinal";
		}
	}

	/// <summary>
	/// Frame whose end action raises a stored error value.
	/// </summary>
	[Serializable]										
	[Ser(11, @"C:\Users\devuser\source\repos\ElveNo\APL64\NetCore\Engine\BrideTo.Core\State\SiFrameFinalError.cs")]     
	internal class SiFrameFinalError: SiFrameFinal {
		protected SiFrameFinalError(SerializationInfo info, StreamingContext context) : base(info,context) {	
			PendingError = info.GetAval("PendingError").SetShared();		
		}                                                                            
		public override void GetObjectDef(SerializationInfo info, StreamingContext context) {   
            base.GetObjectDef(info, context);                                                    
			info.AddValue("PendingError", PendingError);			
        }                                                                            
        internal SiFrameFinalError(Ser ser) : base(ser) {	
			PendingError = ser.GetAval("PendingError").SetShared();		
		}                                                                            
		internal override void GetObjectData(Ser ser) {   
            base.GetObjectData(ser);                                                    
			ser.AddValue("PendingError", PendingError);			
        }                                                                            
		Aval PendingError {get;}
		internal SiFrameFinalError(Aval pendingError) {
			// The error value is marked shared when stored, also when it is read back, so the
			// frame and other holders can use it together.
			PendingError = pendingError.SetShared();
		}
        internal override void OnEnd(Apl apl) {
			// The value is pushed so the error can be raised from the stack. A
			// StackManipulationException is caught so that OnEnd still returns when the stack is
			// changed during error handling.
			try {
				// PopFree runs only if ErrorOrThrow returns. When it throws
				// StackManipulationException, the pushed value is not popped here.
				apl.Push(PendingError);
				Quad.ErrorOrThrow(apl, PendingError, true, false);
				apl.PopFree();
			} catch(StackManipulationException) {
			}
        }
        #pragma warning disable S4487
        public override string ToString() {
			return $"SiFrameFinalError {PendingError}";
		}
	}

	/// <summary>
	/// Frame whose end action branches to a saved statement index.
	/// </summary>
	[Serializable]										
	[Ser(11, @"C:\Users\devuser\source\repos\ElveNo\APL64\NetCore\Engine\BrideTo.Core\State\SiFrameFinalGoto.cs")]     
	internal class SiFrameFinalGoto : SiFrameFinal {
		protected SiFrameFinalGoto(SerializationInfo info, StreamingContext context) : base(info,context) {	
			GotoStmt = info.GetInt32("GotoStmt");		
		}                                                                            
		public override void GetObjectDef(SerializationInfo info, StreamingContext context) {   
            base.GetObjectDef(info, context);                                                    
			info.AddValue("GotoStmt", GotoStmt);			
        }                                                                            
        internal SiFrameFinalGoto(Ser ser) : base(ser) {	
			GotoStmt = ser.GetInt32("GotoStmt");		
		}                                                                            
		internal override void GetObjectData(Ser ser) {   
            base.GetObjectData(ser);                                                    
			ser.AddValue("GotoStmt", GotoStmt);			
        }                         
		int GotoStmt {get;} 
		internal SiFrameFinalGoto(int gotoStmt) {
			GotoStmt = gotoStmt;
		}
        /// <summary>
        /// Branches to the saved statement without pushing a new error-handling frame.
        /// </summary>
        internal override void OnEnd(Apl apl) {
			apl.BranchToStmt(GotoStmt, EsAllow.denyPushES);
        }                                                                            
        #pragma warning disable S4487
        public override string ToString() {
			return $"SiFrameFinalGoto {GotoStmt}";
		}
	}

	/// <summary>
	/// Loop frame that assigns successive items of one value to one name, or spreads each item over
	/// several names.
	/// </summary>
	[Serializable]										
	[Ser(11, @"C:\Users\devuser\source\repos\ElveNo\APL64\NetCore\Engine\BrideTo.Core\State\SIFrameFOR.cs")]     
	internal class SiFrameFor : SiFrame {
		/// <summary>
		/// Index of the item last assigned. It starts at -1, so the first OnFor call moves it to 0.
		/// </summary>
		internal int Iter;
		protected SiFrameFor(SerializationInfo info, StreamingContext context) : base(info,context) {	
			// This frame holds a reference to Values, taken again on load, and releases it in
			// OnPop.
			Values = info.GetAval("Values").AddRef();		
			Iter = info.GetInt32("Iter");		
			Nelm = info.GetInt32("Nelm");		
			Names = (Sym[])info.GetValue("Names", typeof(Sym[]));		
		}                                                                            
		public override void GetObjectDef(SerializationInfo info, StreamingContext context) {   
            base.GetObjectDef(info, context);                                                    
			info.AddValue("Values", Values);			
			info.AddValue("Iter", Iter);			
			info.AddValue("Nelm", Nelm);			
			info.AddValue("Names", Names);			
        }                                                                            
        internal SiFrameFor(Ser ser) : base(ser) {	
			Values = ser.GetAval("Values").AddRef();		
			Iter = ser.GetInt32("Iter");		
			Nelm = ser.GetInt32("Nelm");		
			Names = (Sym[])ser.GetValue("Names", typeof(Sym[]));		
		}                                                                            
		internal override void GetObjectData(Ser ser) {   
            base.GetObjectData(ser);                                                    
			ser.AddValue("Values", Values);			
			ser.AddValue("Iter", Iter);			
			ser.AddValue("Nelm", Nelm);			
			ser.AddValue("Names", Names);			
        }                                                                            
		internal Aval Values {get;}
		internal int Nelm {get;}
		internal Sym[] Names {get;}
		/// <summary>
		/// Example: a 3-element value gives Nelm 3, so OnFor assigns items 0, 1 and 2 and returns
		/// true on the fourth call. A 0-element value makes the first call return true.
		/// </summary>
		internal SiFrameFor(Sym[] names, Aval av) {
			Iter = -1;
			Names = names;
			Values = av.AddRef();
			Nelm = av.Nelm;
		}
		/// <summary>
		/// Returns false after assigning the next item, and true once all Nelm items are used,
		/// ending the loop.
		/// </summary>
		internal bool OnFor(Apl apl) {
			if(++Iter < Nelm) { 
				Aval? a1 = null, a2 = null;
				try { 
					// The picked items are referenced while in use and released in finally, also
					// when an error is thrown.
					Values.PickRef(Iter, ref a1);
					// With one name, the whole item is assigned whatever its shape, and only that
					// name's watchpoint is checked.
					if(Names.Length == 1) {	
					#pragma warning restore S4143 
						Sym s = Names[0];
						s.SetAval(apl, a1);
						if(apl.IsWatching) apl.CheckWatchpoint(s); 
					} else {
						// several names: distribute the items of the value over the names
						int cn = Names.Length;
						// Example with names A B: item (1 2) gives A 1 and B 2, item 5 gives both
						// names 5, and item (1 2 3) throws LengthError.
						int vc = a1.Nelm;
						// A single-element item is given to every name; otherwise a vector must
						// have exactly one element per name, e.g. 3 names need a 3-element item.
						if(vc == 1) {	// single value, assign it to all names
							foreach(Sym n in Names) {
								n.SetAval(apl, a1);
							}
						} else {
							// The rank check runs only for items with other than one element, so a
							// one-element matrix is still given to every name.
							if(a1.Rank > 1) {
								throw new RankError();
							}
							if(cn == vc) {
								int ix = 0;
								foreach(Sym n in Names) {
									a1.PickRef(ix++, ref a2);
									n.SetAval(apl, a2);
								}
							} else {
								throw new LengthError();
							}
						}
						if(apl.IsWatching) apl.CheckWatchpoints(Names);
					}
					return false;
				} finally {
					a1?.ReleaseRef();
					a2?.ReleaseRef();
				}
			} 
			return true;
		}

		/// <summary>
		/// Releases the reference taken in the constructor or on load, balancing the AddRef there.
		/// </summary>
		internal override void OnPop(Apl apl) {
			base.OnPop(apl);
            Values?.ReleaseRef();
        }                                                                           
	}

	/// <summary>
	/// Loop frame that assigns in parallel from several values, one name per value, through
	/// SiFrameForEachItem.
	/// </summary>
	[Serializable]										
	[Ser(11, @"C:\Users\devuser\source\repos\ElveNo\APL64\NetCore\Engine\BrideTo.Core\State\SIFrameFOREACH.cs")]     
	internal  class SiFrameForEach: SiFrame {
		protected SiFrameForEach(SerializationInfo info, StreamingContext context) : base(info,context) {	
			Items = (SiFrameForEachItem [])info.GetValue("Items", typeof(SiFrameForEachItem []));		
			Iter = info.GetInt32("Iter");		
			Nelm = info.GetInt32("Nelm");		
		}                                                                            
		public override void GetObjectDef(SerializationInfo info, StreamingContext context) {   
            base.GetObjectDef(info, context);                                                    
			info.AddValue("Items", Items);			
			info.AddValue("Iter", Iter);			
			info.AddValue("Nelm", Nelm);			
        }                                                                            
        internal SiFrameForEach(Ser ser) : base(ser) {	
			Items = ser.GetValue<SiFrameForEachItem []>("Items");		
			Iter = ser.GetInt32("Iter");		
			Nelm = ser.GetInt32("Nelm");		
		}                                                                            
		internal override void GetObjectData(Ser ser) {   
            base.GetObjectData(ser);                                                    
			ser.AddValue("Items", Items);			
			ser.AddValue("Iter", Iter);			
			ser.AddValue("Nelm", Nelm);			
        }                                                                            
        internal SiFrameForEachItem[] Items {get;}

		/// <summary>
		/// There must be one value per name. All values with other than one element must share the
		/// same count, which becomes Nelm. One-element values repeat on every pass. When every
		/// value has one element there is one pass.
		/// </summary>
		internal SiFrameForEach(Sym[] names, Aval vals) {
			Iter = -1;
			// -1 means no value with other than one element has been seen yet; the first one seen
			// sets the count the others must match.
			Nelm = -1;		// for parallelism check
			if(vals.Rank > 1) {
				throw new RankError();
			}
			int ct = names.Length;
			// vals must be a vector or scalar whose element count equals the number of names, e.g.
			// 2 names need 2 values.
			if(ct != vals.Nelm) {
				throw new LengthError();
			}
			Items = new SiFrameForEachItem[ct];
			for(int ix = 0; ix<ct; ++ix) {
				// Example: values with 3, 1 and 3 elements give Nelm 3. Values with 3 and then 2
				// elements throw LengthError at the second.
				Aval v = vals.Pick(ix);
				int vct = v.Nelm;
				if(vct!=1) {
					if(Nelm < 0) {
						Nelm = vct;
					} else if(Nelm != vct) {
						throw new LengthError();
					}
				}
				// Each item gets its name, its value and that value's own element count.
				Items[ix] = new SiFrameForEachItem(names[ix], v, vct);
			}
			// Reached only when every value has one element.
			if(Nelm < 0) {
				Nelm = 1;
			}
		}

		internal int Iter;
		internal int Nelm;

		/// <summary>
		/// Uses the same protocol as SiFrameFor.OnFor. Items are assigned in order for pass Iter,
		/// then watchpoints are checked once for the pass. It returns false until Nelm passes are
		/// done, then true.
		/// </summary>
		internal bool OnFor(Apl apl) {
			if(++Iter < Nelm) { 
				for(int ix = 0; ix < Items.Length; ++ix) {
					Items[ix].Assign(apl, Iter);
				}
				if(apl.IsWatching) apl.CheckWatchpoints(Items);
				return false;
			} 
			return true;
		}

		/// <summary>
		/// Disposes every item when the frame is popped.
		/// </summary>
		internal override void OnPop(Apl apl) {
			base.OnPop(apl);
			foreach(SiFrameForEachItem it in Items) {
				it.Dispose();
			}
		}                                                                           
	}
}
