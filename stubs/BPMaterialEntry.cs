// Stand-in for the native material library, which is not part of this project: each call only records on the entry what it did.
namespace BPMaterial
{
	/// <summary>
	/// The native material entry, holding just the state that the calls change.
	/// </summary>
	public struct BPMaterialEntry
	{
		public int projectOpen;
		public int modifiedMaterialId;
		public int pureComponentCleanUps;
	}

	unsafe public static class BPMaterialEntryInterface
	{
		unsafe public static void OpenProject(BPMaterialEntry* p)
		{
			p->projectOpen = 1;
		}
		unsafe public static void CloseProject(BPMaterialEntry* p)
		{
			p->projectOpen = 0;
		}
		unsafe public static void MaterialModified(BPMaterialEntry* p, int material_id)
		{
			p->modifiedMaterialId = material_id;
		}
		unsafe public static void CleanUpPureComponents(BPMaterialEntry* p)
		{
			p->pureComponentCleanUps++;
		}
	}
}
