/*
 * Base control for one wizard step. A step is shown by attaching it to a parent container and
 * hidden by detaching it. Subclasses override NextStep, IsFinishStep and FillData, whose defaults
 * end the chain, mark no finish and do nothing.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using RSWinXml;

namespace DorvoRix.Wizard.NewDataSet
{
    public class UcNewDataSetStepBase : UserControl
    {
        /// <summary>
        /// Write-only from outside through ButtonsControl; only subclasses read it.
        /// </summary>
        protected ButtonsControlHandler _btnsControl;
        public ButtonsControlHandler ButtonsControl
        {
            set 
            {
                this._btnsControl = value;
            }
        }

        public virtual void ShowStep(Control parent)
        {
            this.Parent = parent;
        }

        /// <summary>
        /// Setting Parent to null removes the control from its container without disposing it, so
        /// ShowStep can attach it again later.
        /// </summary>
        public virtual void HideStep()
        {
            this.Parent = null;

        }
        public virtual UcNewDataSetStepBase NextStep
        {
            get { return null; }
        }
        public virtual bool IsFinishStep
        {
            get { return false; }
        }
        public virtual void FillData(RX_dataset dataset,
          List<RX_fscontent> fcLst,
          List<RX_dbcontent> dbcontentList,
          List<RX_dbcontent_file> dbfileLst,
          List<RX_dataset_extprop> dsextLst,
          List<RX_excontent> excontentLst,
          List<RX_bmrcontent> bmrcontentLst,
          List<RX_syscontent> syscontentLst,
          List<RX_exmbcontent> exmbcontentLst
            )
        {
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcNewDataSetStepBase));
            this.SuspendLayout();
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Name = "UcNewDataSetStepBase";
            this.ResumeLayout(false);
        }

        public UcNewDataSetStepBase()
        {
        }
    }
}
