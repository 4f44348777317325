/*
 * Passes managed requests to the native simulation engine through the EngineEntryInterface calls,
 * one wrapper method per native function. Every method fetches the engine pointer afresh from
 * getEngineEntryPtr instead of keeping it in a field, so the wrapper holds no engine state of its
 * own. Arguments are narrowed at the boundary: bool flags become 1 or 0 and long ids are cast to
 * int. Native int results are turned back into bool by comparing them either with 1 or with 0. Any
 * ordering between calls, such as simulating before scaling, is left to the native side.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Engine_DLL
{
	/// <summary> 
	/// Managed wrapper around the native simulation engine entry point.
	/// </summary>
	public class EngineEntryWrapper : System.ComponentModel.Component 
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Registers with the supplied container before building its own designer container; a null
		/// container throws at Add, before InitializeComponent runs.
		/// </summary>
		public EngineEntryWrapper(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public EngineEntryWrapper()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();
		}
		
		/// <summary>
		/// Each flag is sent as 1 for true and 0 for false, in the order air emission, results
		/// database, overflow, underflow; swapping arguments here would set the wrong native option
		/// without any error.
		/// </summary>
		unsafe public void setRunOptions (bool bAirEmission, bool bResultsDatabase, bool bOverflow, bool bUnderflow) 
		{ 
			EngineEntryInterface.setRunOptions (EngineEntryInterface.getEngineEntryPtr (), 
				bAirEmission? 1 : 0, bResultsDatabase? 1 : 0, bOverflow? 1 : 0, bUnderflow? 1 : 0);
		}
		
		/// <summary>
		/// Unlike setRunOptions there is no air emission flag, and the iteration limit is passed
		/// through unchanged as an int.
		/// </summary>
		unsafe public void setDesignOptions (bool bResultsDatabase, bool bOverflow, bool bUnderflow, 
			int iMaxDesignIterations) 
		{ 
			EngineEntryInterface.setDesignOptions (EngineEntryInterface.getEngineEntryPtr (), 
				bResultsDatabase? 1: 0, bOverflow? 1 : 0, bUnderflow? 1: 0, iMaxDesignIterations);				
		}
		/// <summary>
		/// Only a native result of exactly 1 counts as success; a result of 2 or -1, for example,
		/// yields false.
		/// </summary>
		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		unsafe public bool resetEngineParameters () 
		{ 
			return EngineEntryInterface.resetEngineParameters (EngineEntryInterface.getEngineEntryPtr ()) == 1? true : false;
		}
		
		
		/// <summary>
		/// Ids arrive as long but the native side takes int, so in an unchecked context each cast
		/// keeps only the low 32 bits; an id of 4294967297 would reach the engine as 1. The second
		/// native argument is always the literal 0.
		/// </summary>
		unsafe public int simulateBatch (IntPtr sim_dlg, long step_id, long from_operation_id, long to_operation_id) 
		{ 
			return EngineEntryInterface.simulateBatchNew (EngineEntryInterface.getEngineEntryPtr (), 0, 
				(int) step_id, (int) from_operation_id, (int) to_operation_id);
		}
		
		/// <summary>
		/// Uses the same native entry as the range overload but without operation bounds, leaving
		/// the choice of operations to the native function.
		/// </summary>
		unsafe public int simulateBatch (IntPtr sim_dlg, long step_id) 
		{ 
			return EngineEntryInterface.simulateBatchNew (EngineEntryInterface.getEngineEntryPtr (), 0, (int) step_id);
		}
		
		unsafe public int  continueBatch (IntPtr sim_dlg, long step_id) 
		{ 
			return EngineEntryInterface.continueBatchNew (EngineEntryInterface.getEngineEntryPtr (), 0, (int) step_id);
		}

		unsafe public int  simulateNextOperation (IntPtr sim_dlg, long step_id) 
		{ 
			return EngineEntryInterface.simulateNextOperationNew (EngineEntryInterface.getEngineEntryPtr (), 0, (int) step_id);
		}
		/// <summary>
		/// The engine pointer is read once into a local and passed both as the first and as the
		/// final argument of simulateProcessNew.
		/// </summary>
		unsafe public void simulateProcess( IntPtr sim_dlg, long process_id, IntPtr sim_batch) 
		{ 
			EngineEntry *pEngine = EngineEntryInterface.getEngineEntryPtr ();
			EngineEntryInterface.simulateProcessNew (pEngine, 0, (int) process_id, pEngine);
		}
		/// <summary>
		/// user_defined_simulation is passed as a bool directly, whereas the option setters convert
		/// their flags to 1 or 0 before the call.
		/// </summary>
		unsafe public void simulatePlan(IntPtr sim_dlg, long plan_id, bool user_defined_simulation) 
		{ 
			EngineEntryInterface.simulatePlanNew (EngineEntryInterface.getEngineEntryPtr (), 0, (int) plan_id, user_defined_simulation);
		}
		/// <summary>
		/// The three fixed-target scale-ups test for exactly 1, whereas the N-times, equipment-unit
		/// and undo variants below accept any nonzero result, so a native return of 2 is false here
		/// but true there.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool scaleUpToOriginalScale(IntPtr sim_dlg, long step_id)
		{ 
			return (EngineEntryInterface.scaleUpToOriginalScaleNew (EngineEntryInterface.getEngineEntryPtr (), 0, (int) step_id) == 1)? true : false;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool scaleUpToMaxBatchSize(IntPtr sim_dlg, long step_id)
		{ 
			return (EngineEntryInterface.scaleUpToMaxBatchSizeNew (EngineEntryInterface.getEngineEntryPtr (), 0, (int) step_id) == 1)? true : false;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool scaleUpToMinBatchSize(IntPtr sim_dlg, long step_id)
		{ 
			return (EngineEntryInterface.scaleUpToMinBatchSizeNew (EngineEntryInterface.getEngineEntryPtr (), 0, (int) step_id) == 1)? true : false;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool scaleUpToNTimesCurrentBatchSize(IntPtr sim_dlg, long step_id, double n)
		{ 
			// n is forwarded as a double without any range check, so zero or negative factors
			// reach the engine as given.
			return (EngineEntryInterface.scaleUpToNTimesCurrentBatchSizeNew (EngineEntryInterface.getEngineEntryPtr (), 
				0, (int) step_id, n) != 0)? true : false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool scaleUpToSpecificEquipmentUnit(IntPtr sim_dlg, long step_id, long equip_id)
		{ 
			return (EngineEntryInterface.scaleUpToSpecificEquipmentUnitNew (EngineEntryInterface.getEngineEntryPtr (), 
				0, (int) step_id, (int) equip_id) != 0)? true : false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool scaleUpToMinBatchSizeInSpecificEquipmentUnit(IntPtr sim_dlg, long step_id, long equip_id)
		{ 
			return (EngineEntryInterface.scaleUpToMinBatchSizeInSpecificEquipmentUnitNew (EngineEntryInterface.getEngineEntryPtr (), 
				0, (int) step_id, (int) equip_id) != 0)? true : false;
		}

		unsafe public void writeScaleUpResults (IntPtr sim_dlg, long step_id) 
		{ 
			EngineEntryInterface.writeScaleUpResultsNew (EngineEntryInterface.getEngineEntryPtr (), 0, (int) step_id);
		}

		unsafe public void updateTextRecipeForScaleUp (IntPtr sim_dlg, long step_id) 
		{ 
			EngineEntryInterface.updateTextRecipeForScaleUpNew (EngineEntryInterface.getEngineEntryPtr (), 0, (int) step_id);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool undoPrevScaling(IntPtr sim_dlg, long step_id)
		{ 
			return (EngineEntryInterface.undoPrevScalingNew (EngineEntryInterface.getEngineEntryPtr (), 0, (int) step_id) != 0)? true : false;
		}

		/// <summary>
		/// Takes no dialog handle and sends no leading 0, unlike the scale-up calls; the factor is
		/// forwarded as is.
		/// </summary>
		unsafe public void scaleUpDatabaseRecords(long step_id, double scale_factor)
		{ 
			EngineEntryInterface.scaleUpDatabaseRecordsNew (EngineEntryInterface.getEngineEntryPtr (), (int) step_id, scale_factor);
		}

		/// <summary>
		/// The batch-size and cycle-time getters return the native double unchanged; no unit
		/// conversion or caching is applied here.
		/// </summary>
		unsafe public double getCurrentBatchSizeInKg (long step_id) 
		{ 
			return EngineEntryInterface.getCurrentBatchSizeInKgNew (EngineEntryInterface.getEngineEntryPtr (), (int) step_id);
		}
		unsafe public double getOriginalBatchSizeInKg (long step_id) 
		{ 
			return EngineEntryInterface.getOrignialBatchSizeInKgNew (EngineEntryInterface.getEngineEntryPtr (), (int) step_id);
		}
		unsafe public double getMaxBatchSizeInKg (long step_id) 
		{ 
			return EngineEntryInterface.getMaxBatchSizeInKgNew (EngineEntryInterface.getEngineEntryPtr (), (int) step_id);
		}
		unsafe public double getMinBatchSizeInKg (long step_id) 
		{ 
			return EngineEntryInterface.getMinBatchSizeInKgNew (EngineEntryInterface.getEngineEntryPtr (), (int) step_id);
		}
		unsafe public double getCurrentKeyInputBatchSizeInKg (long step_id) 
		{ 
			return EngineEntryInterface.getCurrentKeyInputbatchSizeInKgNew (EngineEntryInterface.getEngineEntryPtr (), 
				(int) step_id);
		}
		unsafe public double getCycleTime (long step_id) 
		{ 
			return EngineEntryInterface.getCycleTimeNew (EngineEntryInterface.getEngineEntryPtr (), (int) step_id);
		}
		unsafe public void PopulateListOfAvailableUtilities () 
		{ 
			EngineEntryInterface.PopulateListOfAvailableUtilitiesNew (EngineEntryInterface.getEngineEntryPtr ());
		}
		unsafe public void DeleteMaterialObjects () 
		{ 
			EngineEntryInterface.DeleteMaterialObjectsNew (EngineEntryInterface.getEngineEntryPtr ());
		}
		/// <summary>
		/// modified_flag becomes 1 or 0 before the call, and both ids are narrowed to int like
		/// every other id in this class.
		/// </summary>
		unsafe public void operationModified (long step_id, long operation_id, bool modified_flag) 
		{ 
			EngineEntryInterface.operationModifiedNew (EngineEntryInterface.getEngineEntryPtr (), 
				(int) step_id, (int) operation_id, modified_flag ? 1 : 0);
		}
		/// <summary>
		/// These notification methods only relay ids to the engine; nothing is cached or checked
		/// here, so calling one twice sends two notifications.
		/// </summary>
		unsafe public void materialModified (long material_id) 
		{ 
			EngineEntryInterface.materialModifiedNew (EngineEntryInterface.getEngineEntryPtr (), (int) material_id);
		}
		unsafe public void equipmentModified (long equipment_id, long plant_id) 
		{ 
			EngineEntryInterface.equipmentModifiedNew (EngineEntryInterface.getEngineEntryPtr (), 
				(int) equipment_id, (int) plant_id);
		}
		unsafe public void utilityModified (long utility_id) 
		{ 
			EngineEntryInterface.utilityModifiedNew (EngineEntryInterface.getEngineEntryPtr (), (int) utility_id);
		}
		unsafe public void utilityDeleted (long utility_id) 
		{ 
			EngineEntryInterface.utilityDeletedNew (EngineEntryInterface.getEngineEntryPtr (), (int) utility_id);
		}
		unsafe public void utilityAdded (long utility_id) 
		{ 
			EngineEntryInterface.utilityAddedNew (EngineEntryInterface.getEngineEntryPtr (), (int) utility_id);
		}
		unsafe public void stepModified (long step_id) 
		{ 
			EngineEntryInterface.stepModifiedNew (EngineEntryInterface.getEngineEntryPtr (), (int) step_id);
		}
		/// <summary>
		/// The step id is narrowed to int on the way in, while the native result is handed back as
		/// a long.
		/// </summary>
		unsafe public long getSimulationStoppedRecipeSequenceNumber (long step_id) 
		{ 
			return EngineEntryInterface.getSimulationStoppedRecipeSequenceNumberNew (EngineEntryInterface.getEngineEntryPtr (), (int) step_id);
		}
		/// <summary>
		/// Any nonzero native result counts as simulated.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool isSimulated (long step_id) 
		{ 
			return (EngineEntryInterface.isSimulatedNew (EngineEntryInterface.getEngineEntryPtr (), (int) step_id) != 0)? true : false;
		}
		unsafe public void cleanUpUtilityArray()
		{
			EngineEntryInterface.cleanUpUtilityArrayNew (EngineEntryInterface.getEngineEntryPtr ());
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released; the native engine reached through
			// getEngineEntryPtr is not owned by this wrapper and is left untouched.
			if( disposing )
			{   
                if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base call runs whether or not disposing is true; when disposing, it removes the
			// component from its site's container and raises the Disposed event.
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
