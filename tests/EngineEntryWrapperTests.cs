/*
 * Drives each engine wrapper job against the stub engine and checks either the step state read
 * back or the list of recorded notices. xUnit builds a new instance for each test, so the
 * constructor runs before every test. It replaces step 7 and unit 3 with fresh objects (100 kg, no
 * undo history, sequence 0) and empties calls. The options entry is allocated once and is not
 * reset between tests.
 */
using System;
using Engine_DLL;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// The engine wrapper's jobs; one class, since the engine is one per process. Each test loads
	/// step 7 (operations 701 to 704, 100 kg between 50 and 400, 30 kg key input, cycle time 8.5)
	/// and equipment unit 3 (60 to 300 kg).
	/// </summary>
	unsafe public class EngineEntryWrapperTests
	{
		EngineEntryWrapper engine = new EngineEntryWrapper();

		public EngineEntryWrapperTests()
		{
			EngineEntryInterface.calls.Clear();
			EngineEntryInterface.steps[7] = new EngineStep(new[] { 701, 702, 703, 704 }, 100, 50, 400, 30, 8.5);
			EngineEntryInterface.equipment[3] = new double[] { 60, 300 };
		}

		[Fact]
		public void SetsAndResetsRunAndDesignOptions()
		{
			EngineEntry* p = EngineEntryInterface.getEngineEntryPtr();
			engine.setRunOptions(true, false, true, false);
			// setDesignOptions below writes resultsDatabase, overflow and underflow again, so the
			// second check sees its values, not these.
			Assert.Equal(new[] { 1, 0, 1, 0 }, new[] { p->airEmission, p->resultsDatabase, p->overflow, p->underflow });
			engine.setDesignOptions(true, false, true, 25);
			Assert.Equal(new[] { 1, 0, 1, 25 }, new[] { p->resultsDatabase, p->overflow, p->underflow, p->maxDesignIterations });
			Assert.True(engine.resetEngineParameters());
			// Struct equality compares every field, so this holds only if all five options are
			// zero again.
			Assert.Equal(new EngineEntry(), *p);
		}

		[Fact]
		public void SimulatesPartOfABatchThenTheNextOperationThenTheRest()
		{
			// 702 is at index 1 of the operations, so the batch stops at sequence 2. continueBatch
			// later runs to the end and sets sequence 4, after which there is no next operation.
			Assert.Equal(1, engine.simulateBatch(IntPtr.Zero, 7, 701, 702));
			Assert.Equal(2, engine.getSimulationStoppedRecipeSequenceNumber(7));
			Assert.Equal(1, engine.simulateNextOperation(IntPtr.Zero, 7));
			Assert.Equal(3, engine.getSimulationStoppedRecipeSequenceNumber(7));
			Assert.False(engine.isSimulated(7));
			Assert.Equal(1, engine.continueBatch(IntPtr.Zero, 7));
			Assert.True(engine.isSimulated(7));
			Assert.Equal(0, engine.simulateNextOperation(IntPtr.Zero, 7));
		}

		[Fact]
		public void RefusesABatchWithAnOperationOrStepThatIsNotThere()
		{
			// 799 is not an operation of step 7, and step 8 is not loaded. Both answer 0 before
			// the sequence number is set, so it stays 0.
			Assert.Equal(0, engine.simulateBatch(IntPtr.Zero, 7, 701, 799));
			Assert.Equal(0, engine.simulateBatch(IntPtr.Zero, 8));
			Assert.Equal(0, engine.getSimulationStoppedRecipeSequenceNumber(7));
			Assert.Equal(1, engine.simulateBatch(IntPtr.Zero, 7));
			Assert.True(engine.isSimulated(7));
		}

		[Fact]
		public void SimulatesAProcessAndAPlan()
		{
			engine.simulateProcess(IntPtr.Zero, 12, IntPtr.Zero);
			engine.simulatePlan(IntPtr.Zero, 13, true);
			Assert.Equal(new[] { "simulateProcess 12", "simulatePlan 13 True" }, EngineEntryInterface.calls);
		}

		[Fact]
		public void ScalesABatchAndUndoesIt()
		{
			// The undo history is empty at the start. Trace: 400, then 50, then 3 × 50 = 150, then
			// unit 3 max 300, unit min 60 and original 100. 5 × 100 = 500 exceeds 400 and unit 4
			// is unknown, so both fail without pushing, and undo returns to 60.
			Assert.False(engine.undoPrevScaling(IntPtr.Zero, 7));
			Assert.True(engine.scaleUpToMaxBatchSize(IntPtr.Zero, 7));
			Assert.Equal(400, engine.getCurrentBatchSizeInKg(7));
			Assert.True(engine.scaleUpToMinBatchSize(IntPtr.Zero, 7));
			Assert.True(engine.scaleUpToNTimesCurrentBatchSize(IntPtr.Zero, 7, 3));
			Assert.Equal(150, engine.getCurrentBatchSizeInKg(7));
			Assert.True(engine.scaleUpToSpecificEquipmentUnit(IntPtr.Zero, 7, 3));
			Assert.Equal(300, engine.getCurrentBatchSizeInKg(7));
			Assert.True(engine.scaleUpToMinBatchSizeInSpecificEquipmentUnit(IntPtr.Zero, 7, 3));
			Assert.Equal(60, engine.getCurrentBatchSizeInKg(7));
			Assert.True(engine.scaleUpToOriginalScale(IntPtr.Zero, 7));
			Assert.Equal(100, engine.getCurrentBatchSizeInKg(7));
			Assert.False(engine.scaleUpToNTimesCurrentBatchSize(IntPtr.Zero, 7, 5));
			Assert.False(engine.scaleUpToSpecificEquipmentUnit(IntPtr.Zero, 7, 4));
			Assert.Equal(100, engine.getCurrentBatchSizeInKg(7));
			Assert.True(engine.undoPrevScaling(IntPtr.Zero, 7));
			Assert.Equal(60, engine.getCurrentBatchSizeInKg(7));
		}

		[Fact]
		public void WritesTheScaleUpResultsAndRecords()
		{
			engine.writeScaleUpResults(IntPtr.Zero, 7);
			engine.updateTextRecipeForScaleUp(IntPtr.Zero, 7);
			engine.scaleUpDatabaseRecords(7, 2.5);
			// The stub formats with the invariant culture, so 2.5 is expected as "2.5" whatever
			// the machine's locale.
			Assert.Equal(new[] { "writeScaleUpResults 7", "updateTextRecipeForScaleUp 7", "scaleUpDatabaseRecords 7 2.5" }, EngineEntryInterface.calls);
		}

		[Fact]
		public void ReadsTheBatchSizesKeyInputAndCycleTime()
		{
			engine.scaleUpToNTimesCurrentBatchSize(IntPtr.Zero, 7, 2);
			// Doubling gives 200 kg, and the key input scales with it: 30 * 200 / 100 = 60.
			Assert.Equal(new[] { 200, 100, 400, 50, 60, 8.5 }, new[] { engine.getCurrentBatchSizeInKg(7), engine.getOriginalBatchSizeInKg(7),
				engine.getMaxBatchSizeInKg(7), engine.getMinBatchSizeInKg(7), engine.getCurrentKeyInputBatchSizeInKg(7), engine.getCycleTime(7) });
			// An unknown step reads as 0.
			Assert.Equal(0, engine.getCurrentBatchSizeInKg(8));
		}

		[Fact]
		public void TellsTheEngineWhatChanged()
		{
			engine.operationModified(7, 703, true);
			engine.operationModified(7, 704, false);
			engine.materialModified(31);
			engine.equipmentModified(3, 2);
			engine.utilityModified(41);
			engine.utilityDeleted(42);
			engine.utilityAdded(43);
			engine.stepModified(7);
			// The true and false flags are expected as 1 and 0, in the order of the calls.
			Assert.Equal(new[] { "operationModified 7 703 1", "operationModified 7 704 0", "materialModified 31", "equipmentModified 3 2",
				"utilityModified 41", "utilityDeleted 42", "utilityAdded 43", "stepModified 7" }, EngineEntryInterface.calls);
		}

		[Fact]
		public void PopulatesAndCleansUpUtilitiesAndDeletesMaterials()
		{
			engine.PopulateListOfAvailableUtilities();
			engine.cleanUpUtilityArray();
			engine.DeleteMaterialObjects();
			Assert.Equal(new[] { "PopulateListOfAvailableUtilities", "cleanUpUtilityArray", "DeleteMaterialObjects" }, EngineEntryInterface.calls);
		}
	}
}
