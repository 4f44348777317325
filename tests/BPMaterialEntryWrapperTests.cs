/*
 * Checks that each material wrapper job reaches the entry the test points it at, by reading that
 * local entry after the call; the wrapper here is built without a container.
 */
using BPMaterial;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// The material wrapper's jobs, each on an entry that the test hands in as the host program does.
	/// </summary>
	unsafe public class BPMaterialEntryWrapperTests
	{
		[Fact]
		public void OpensAndClosesAProject()
		{
			BPMaterialEntry entry = new BPMaterialEntry();
			BPMaterialEntryWrapper wrapper = new BPMaterialEntryWrapper();
			wrapper.m_pBPMaterialEntryPtr = &entry;
			wrapper.OpenProject();
			Assert.Equal(1, entry.projectOpen);
			wrapper.CloseProject();
			Assert.Equal(0, entry.projectOpen);
		}

		[Fact]
		public void TellsThatAMaterialChangedWithTheIdNarrowedToInt()
		{
			BPMaterialEntry entry = new BPMaterialEntry();
			BPMaterialEntryWrapper wrapper = new BPMaterialEntryWrapper();
			wrapper.m_pBPMaterialEntryPtr = &entry;
			wrapper.MaterialModified(42);
			Assert.Equal(42, entry.modifiedMaterialId);
			// 4294967301 is 2^32 + 5, so keeping only the low 32 bits gives 5.
			wrapper.MaterialModified(4294967301L);
			Assert.Equal(5, entry.modifiedMaterialId);
		}

		[Fact]
		public void CleansUpPureComponents()
		{
			BPMaterialEntry entry = new BPMaterialEntry();
			BPMaterialEntryWrapper wrapper = new BPMaterialEntryWrapper();
			wrapper.m_pBPMaterialEntryPtr = &entry;
			wrapper.CleanUpPureComponents();
			// It is called twice to show that the count grows with each call rather than being set
			// to 1.
			wrapper.CleanUpPureComponents();
			Assert.Equal(2, entry.pureComponentCleanUps);
		}
	}
}
