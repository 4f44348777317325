// Stand-in for the native simulation engine, which is not part of this project: it simulates and scales the steps that its caller loads, and records every notice and order in calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Engine_DLL
{
	/// <summary>
	/// The native engine entry, holding the options that the wrapper sends.
	/// </summary>
	public struct EngineEntry
	{
		public int airEmission, resultsDatabase, overflow, underflow, maxDesignIterations;
	}

	/// <summary>
	/// One recipe step as the engine reads it from the project.
	/// </summary>
	public class EngineStep
	{
		public int[] operations;
		public double originalKg, minKg, maxKg, keyInputKg, cycleTime, currentKg;
		public Stack<double> sizesBefore = new Stack<double>();
		public int stoppedSequenceNumber;

		public EngineStep(int[] operations, double originalKg, double minKg, double maxKg, double keyInputKg, double cycleTime)
		{
			this.operations = operations;
			this.originalKg = this.currentKg = originalKg;
			this.minKg = minKg;
			this.maxKg = maxKg;
			this.keyInputKg = keyInputKg;
			this.cycleTime = cycleTime;
		}
	}

	unsafe public static class EngineEntryInterface
	{
		/// <summary>
		/// The project that the engine reads: steps and equipment units (id to { minKg, maxKg }) by id.
		/// </summary>
		public static Dictionary<int, EngineStep> steps = new Dictionary<int, EngineStep>();
		public static Dictionary<int, double[]> equipment = new Dictionary<int, double[]>();
		/// <summary>
		/// Each notice or order taken, as its name and arguments.
		/// </summary>
		public static List<string> calls = new List<string>();
		private static EngineEntry* entry;

		unsafe public static EngineEntry* getEngineEntryPtr()
		{
			if (entry == null)
			{
				entry = (EngineEntry*) Marshal.AllocHGlobal(sizeof(EngineEntry));
				*entry = new EngineEntry();
			}
			return entry;
		}

		private static void record(string name, params object[] args)
		{
			calls.Add(name + string.Concat(Array.ConvertAll(args, a => " " + Convert.ToString(a, CultureInfo.InvariantCulture))));
		}

		/// <summary>
		/// Answers what f reads of the step, or 0 for an unknown step.
		/// </summary>
		private static T read<T>(int step_id, Func<EngineStep, T> f)
		{
			EngineStep step;
			return steps.TryGetValue(step_id, out step) ? f(step) : default(T);
		}

		/// <summary>
		/// Sets the step's current batch size to what size gives, keeping the size before for undo;
		/// a size outside the step's range answers 0 and changes nothing.
		/// </summary>
		private static int scaleTo(int step_id, Func<EngineStep, double> size)
		{
			return read(step_id, step =>
			{
				double kg = size(step);
				if (kg < step.minKg || kg > step.maxKg)
				{
					return 0;
				}
				step.sizesBefore.Push(step.currentKg);
				step.currentKg = kg;
				return 1;
			});
		}

		private static int scaleToUnit(int step_id, int equip_id, int bound)
		{
			double[] unit;
			return equipment.TryGetValue(equip_id, out unit) ? scaleTo(step_id, step => unit[bound]) : 0;
		}

		unsafe public static void setRunOptions(EngineEntry* p, int airEmission, int resultsDatabase, int overflow, int underflow)
		{
			p->airEmission = airEmission;
			p->resultsDatabase = resultsDatabase;
			p->overflow = overflow;
			p->underflow = underflow;
		}
		unsafe public static void setDesignOptions(EngineEntry* p, int resultsDatabase, int overflow, int underflow, int maxDesignIterations)
		{
			p->resultsDatabase = resultsDatabase;
			p->overflow = overflow;
			p->underflow = underflow;
			p->maxDesignIterations = maxDesignIterations;
		}
		unsafe public static int resetEngineParameters(EngineEntry* p)
		{
			*p = new EngineEntry();
			return 1;
		}

		/// <summary>
		/// Simulates the step up to to_operation_id, or to its end when it is 0; an operation id
		/// that is not in the step answers 0.
		/// </summary>
		unsafe public static int simulateBatchNew(EngineEntry* p, int sim_dlg, int step_id, int from_operation_id = 0, int to_operation_id = 0)
		{
			return read(step_id, step =>
			{
				int from = Array.IndexOf(step.operations, from_operation_id), to = Array.IndexOf(step.operations, to_operation_id);
				if ((from_operation_id != 0 && from < 0) || (to_operation_id != 0 && to < 0))
				{
					return 0;
				}
				step.stoppedSequenceNumber = to_operation_id == 0 ? step.operations.Length : to + 1;
				return 1;
			});
		}
		unsafe public static int continueBatchNew(EngineEntry* p, int sim_dlg, int step_id)
		{
			return simulateBatchNew(p, sim_dlg, step_id);
		}
		unsafe public static int simulateNextOperationNew(EngineEntry* p, int sim_dlg, int step_id)
		{
			return read(step_id, step =>
			{
				if (step.stoppedSequenceNumber == step.operations.Length)
				{
					return 0;
				}
				step.stoppedSequenceNumber++;
				return 1;
			});
		}
		unsafe public static int getSimulationStoppedRecipeSequenceNumberNew(EngineEntry* p, int step_id)
		{
			return read(step_id, step => step.stoppedSequenceNumber);
		}
		unsafe public static int isSimulatedNew(EngineEntry* p, int step_id)
		{
			return read(step_id, step => step.stoppedSequenceNumber == step.operations.Length ? 1 : 0);
		}

		unsafe public static void simulateProcessNew(EngineEntry* p, int sim_dlg, int process_id, void* sim_batch)
		{
			record("simulateProcess", process_id);
		}
		unsafe public static void simulatePlanNew(EngineEntry* p, int sim_dlg, int plan_id, bool user_defined_simulation)
		{
			record("simulatePlan", plan_id, user_defined_simulation);
		}

		unsafe public static int scaleUpToOriginalScaleNew(EngineEntry* p, int sim_dlg, int step_id)
		{
			return scaleTo(step_id, step => step.originalKg);
		}
		unsafe public static int scaleUpToMaxBatchSizeNew(EngineEntry* p, int sim_dlg, int step_id)
		{
			return scaleTo(step_id, step => step.maxKg);
		}
		unsafe public static int scaleUpToMinBatchSizeNew(EngineEntry* p, int sim_dlg, int step_id)
		{
			return scaleTo(step_id, step => step.minKg);
		}
		unsafe public static int scaleUpToNTimesCurrentBatchSizeNew(EngineEntry* p, int sim_dlg, int step_id, double n)
		{
			return scaleTo(step_id, step => n * step.currentKg);
		}
		unsafe public static int scaleUpToSpecificEquipmentUnitNew(EngineEntry* p, int sim_dlg, int step_id, int equip_id)
		{
			return scaleToUnit(step_id, equip_id, 1);
		}
		unsafe public static int scaleUpToMinBatchSizeInSpecificEquipmentUnitNew(EngineEntry* p, int sim_dlg, int step_id, int equip_id)
		{
			return scaleToUnit(step_id, equip_id, 0);
		}
		/// <summary>
		/// Restores the size before the last scaling; 0 when there is none.
		/// </summary>
		unsafe public static int undoPrevScalingNew(EngineEntry* p, int sim_dlg, int step_id)
		{
			return read(step_id, step =>
			{
				if (step.sizesBefore.Count == 0)
				{
					return 0;
				}
				step.currentKg = step.sizesBefore.Pop();
				return 1;
			});
		}

		unsafe public static void writeScaleUpResultsNew(EngineEntry* p, int sim_dlg, int step_id)
		{
			record("writeScaleUpResults", step_id);
		}
		unsafe public static void updateTextRecipeForScaleUpNew(EngineEntry* p, int sim_dlg, int step_id)
		{
			record("updateTextRecipeForScaleUp", step_id);
		}
		unsafe public static void scaleUpDatabaseRecordsNew(EngineEntry* p, int step_id, double scale_factor)
		{
			record("scaleUpDatabaseRecords", step_id, scale_factor);
		}

		unsafe public static double getCurrentBatchSizeInKgNew(EngineEntry* p, int step_id)
		{
			return read(step_id, step => step.currentKg);
		}
		unsafe public static double getOrignialBatchSizeInKgNew(EngineEntry* p, int step_id)
		{
			return read(step_id, step => step.originalKg);
		}
		unsafe public static double getMaxBatchSizeInKgNew(EngineEntry* p, int step_id)
		{
			return read(step_id, step => step.maxKg);
		}
		unsafe public static double getMinBatchSizeInKgNew(EngineEntry* p, int step_id)
		{
			return read(step_id, step => step.minKg);
		}
		unsafe public static double getCurrentKeyInputbatchSizeInKgNew(EngineEntry* p, int step_id)
		{
			return read(step_id, step => step.keyInputKg * step.currentKg / step.originalKg);
		}
		unsafe public static double getCycleTimeNew(EngineEntry* p, int step_id)
		{
			return read(step_id, step => step.cycleTime);
		}

		unsafe public static void operationModifiedNew(EngineEntry* p, int step_id, int operation_id, int modified_flag)
		{
			record("operationModified", step_id, operation_id, modified_flag);
		}
		unsafe public static void materialModifiedNew(EngineEntry* p, int material_id)
		{
			record("materialModified", material_id);
		}
		unsafe public static void equipmentModifiedNew(EngineEntry* p, int equipment_id, int plant_id)
		{
			record("equipmentModified", equipment_id, plant_id);
		}
		unsafe public static void utilityModifiedNew(EngineEntry* p, int utility_id)
		{
			record("utilityModified", utility_id);
		}
		unsafe public static void utilityDeletedNew(EngineEntry* p, int utility_id)
		{
			record("utilityDeleted", utility_id);
		}
		unsafe public static void utilityAddedNew(EngineEntry* p, int utility_id)
		{
			record("utilityAdded", utility_id);
		}
		unsafe public static void stepModifiedNew(EngineEntry* p, int step_id)
		{
			record("stepModified", step_id);
		}
		unsafe public static void PopulateListOfAvailableUtilitiesNew(EngineEntry* p)
		{
			record("PopulateListOfAvailableUtilities");
		}
		unsafe public static void cleanUpUtilityArrayNew(EngineEntry* p)
		{
			record("cleanUpUtilityArray");
		}
		unsafe public static void DeleteMaterialObjectsNew(EngineEntry* p)
		{
			record("DeleteMaterialObjects");
		}
	}
}
