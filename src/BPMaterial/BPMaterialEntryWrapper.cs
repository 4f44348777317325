using System.ComponentModel;
using System.Windows.Forms;

namespace BPMaterial
{
	/// <summary> 
	/// Managed wrapper around the native material entry point.
	/// </summary>
	public class BPMaterialEntryWrapper : System.ComponentModel.Component
	{
		/// <summary>
		/// Holds a raw native pointer that this class never sets or frees; every project and
		/// material call passes it through unchanged, so it must point at a live entry before any
		/// of them run.
		/// </summary>
		unsafe public BPMaterialEntry* m_pBPMaterialEntryPtr; // make public for conversion to native in actual project;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Registers with the given container so the container disposes this component along with
		/// its other members.
		/// </summary>
		public BPMaterialEntryWrapper(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public BPMaterialEntryWrapper()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();
		}
	
		unsafe public void OpenProject()
		{
			BPMaterialEntryInterface.OpenProject(m_pBPMaterialEntryPtr); 
		}
		unsafe public void CloseProject()
		{
			BPMaterialEntryInterface.CloseProject(m_pBPMaterialEntryPtr); 
		}
		/// <summary>
		/// The id is narrowed to int, so ids outside the int range wrap before they reach the
		/// native side.
		/// </summary>
		unsafe public void MaterialModified(long material_id) 
		{
			BPMaterialEntryInterface.MaterialModified(m_pBPMaterialEntryPtr, (int)material_id);
		}
		unsafe public void CleanUpPureComponents()
		{
			BPMaterialEntryInterface.CleanUpPureComponents(m_pBPMaterialEntryPtr); 
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; the native entry pointer is left
			// alone.
			if( disposing )
			{   
                if (components != null) 
				{
					components.Dispose();
				}
			}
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
