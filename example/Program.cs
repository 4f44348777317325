using System;
using System.ComponentModel;
using BPMaterial;
using Engine_DLL;

namespace Example
{
	/// <summary>
	/// Does what a host program does: both wrappers in one container, a material entry of its own,
	/// one recipe step and one equipment unit in the engine, and each job once.
	/// </summary>
	unsafe class Program
	{
		static void Main()
		{
			Container container = new Container();
			BPMaterialEntryWrapper material = new BPMaterialEntryWrapper(container);
			EngineEntryWrapper engine = new EngineEntryWrapper(container);
			BPMaterialEntry entry = new BPMaterialEntry();
			// entry is a local struct, so its address can be taken without pinning; it lives for
			// the whole of Main, as long as every material call made through it.
			material.m_pBPMaterialEntryPtr = &entry;
			EngineEntryInterface.steps[7] = new EngineStep(new[] { 701, 702, 703 }, 100, 50, 400, 30, 8.5);
			EngineEntryInterface.equipment[3] = new double[] { 60, 300 };

			material.OpenProject();
			// This is read before CloseProject resets it, so the line prints open 1 and after
			// close 0.
			int open = entry.projectOpen;
			material.CloseProject();
			Console.WriteLine("material: project open " + open + ", after close " + entry.projectOpen);
			material.MaterialModified(31);
			Console.WriteLine("material: modified material " + entry.modifiedMaterialId);
			material.CleanUpPureComponents();
			Console.WriteLine("material: pure component clean-ups " + entry.pureComponentCleanUps);

			engine.setRunOptions(true, true, false, false);
			engine.setDesignOptions(true, false, false, 25);
			EngineEntry* options = EngineEntryInterface.getEngineEntryPtr();
			// The operands are evaluated left to right, so both options are read before
			// resetEngineParameters runs.
			Console.WriteLine("engine: options air " + options->airEmission + ", iterations " + options->maxDesignIterations
				+ ", reset " + engine.resetEngineParameters());
			// Each call changes step 7 before the next one runs. The batch stops after 702 at
			// sequence 2, and the next operation moves it to 3, which with three operations is
			// already the end.
			Console.WriteLine("engine: batch to 702 " + engine.simulateBatch(IntPtr.Zero, 7, 701, 702) + ", next " + engine.simulateNextOperation(IntPtr.Zero, 7)
				+ ", stopped at " + engine.getSimulationStoppedRecipeSequenceNumber(7) + ", rest " + engine.continueBatch(IntPtr.Zero, 7)
				+ ", simulated " + engine.isSimulated(7));
			engine.simulateProcess(IntPtr.Zero, 12, IntPtr.Zero);
			engine.simulatePlan(IntPtr.Zero, 13, true);
			PrintCalls();
			// Traced on step 7: max gives 400, min gives 50, 3 times gives 150, unit 3 gives 300
			// and then 60, and original gives 100. Five times would be 500, above 400, so it is
			// refused and pushes nothing, and undo restores 60.
			Console.WriteLine("engine: scale to max " + engine.scaleUpToMaxBatchSize(IntPtr.Zero, 7) + ", min " + engine.scaleUpToMinBatchSize(IntPtr.Zero, 7)
				+ ", 3 times " + engine.scaleUpToNTimesCurrentBatchSize(IntPtr.Zero, 7, 3) + ", unit max " + engine.scaleUpToSpecificEquipmentUnit(IntPtr.Zero, 7, 3)
				+ ", unit min " + engine.scaleUpToMinBatchSizeInSpecificEquipmentUnit(IntPtr.Zero, 7, 3) + ", original " + engine.scaleUpToOriginalScale(IntPtr.Zero, 7)
				+ ", 5 times " + engine.scaleUpToNTimesCurrentBatchSize(IntPtr.Zero, 7, 5) + ", undo " + engine.undoPrevScaling(IntPtr.Zero, 7));
			engine.writeScaleUpResults(IntPtr.Zero, 7);
			engine.updateTextRecipeForScaleUp(IntPtr.Zero, 7);
			engine.scaleUpDatabaseRecords(7, 0.6);
			PrintCalls();
			// After the undo the current size is 60, so the key input scales to 30 * 60 / 100 =
			// 18.
			Console.WriteLine("engine: batch kg current " + engine.getCurrentBatchSizeInKg(7) + ", original " + engine.getOriginalBatchSizeInKg(7)
				+ ", max " + engine.getMaxBatchSizeInKg(7) + ", min " + engine.getMinBatchSizeInKg(7) + ", key input " + engine.getCurrentKeyInputBatchSizeInKg(7)
				+ ", cycle time " + engine.getCycleTime(7));
			engine.operationModified(7, 703, true);
			engine.materialModified(31);
			engine.equipmentModified(3, 2);
			engine.utilityModified(41);
			engine.utilityDeleted(42);
			engine.utilityAdded(43);
			engine.stepModified(7);
			PrintCalls();
			engine.PopulateListOfAvailableUtilities();
			engine.cleanUpUtilityArray();
			engine.DeleteMaterialObjects();
			PrintCalls();

			container.Dispose();
		}

		/// <summary>
		/// Prints the notices and orders that the engine took since the last print.
		/// </summary>
		static void PrintCalls()
		{
			Console.WriteLine("engine: " + string.Join(", ", EngineEntryInterface.calls.ToArray()));
			EngineEntryInterface.calls.Clear();
		}
	}
}
