/*
 * Builds the field controls for a record page from the field containers held by the med comp
 * expando, after loading the lookup arrays and creating the shared event handler delegates on
 * first use. addFieldsByTab chooses what to build: one given container, the unbuilt containers on
 * a given tab, or every container. Each chosen container goes to createField. In edit mode a
 * StringBuilder is passed along to collect text, and any collected text is shown in a message
 * asking for duplicate fields to be removed. The short createField overload forwards with no
 * builder.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using normeto.libs;
using normeto.opti.utilities;
using sharpPDF;
using Callaren;
using normeto.opti.eyecarrot;
using Kno2.ApiTestClient.Core;
using normeto.opti.cooldoc;
using normeto.opti.medlineplus;

namespace Insight3
{
    public partial class recPage : Callaren.mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage
    {
        private void addFieldsByTab(List<FieldPage> curTabFps, bool editMode, TabPage tabPage = null, int? curTabIndx = null, recPage.FieldContainer curContainer = null, bool initialRun = false)
        {
            // Each lookup array is fetched only while null, so later calls for other tabs reuse
            // the values already loaded.
            if (this.diagc == null)
            {
                this.diagc = this.getDiagCodesF9s();
            }
            if (this.billingF9 == null)
            {
                this.billingF9 = this.getBillingF9s();
            }
            if (this.objArray == null)
            {
                this.objArray = this.getDrugF9s();
            }
            if (this.strArray3 == null)
            {
                this.strArray3 = this.getAllergyF9s();
            }
            StringBuilder stringBuilder = null;
            // The builder exists only in edit mode. It stays null otherwise, which is why the
            // final check tests editMode before reading Length.
            if (editMode)
            {
                stringBuilder = new StringBuilder();
            }
            // All delegates are created together, keyed on fieldTextChangedEH being null, so this
            // runs once per page. A read-only page gets none.
            if (!this.readOnly && this.fieldTextChangedEH == null)
            {
                this.fieldTextChangedEH = new EventHandler(this.fieldTextChanged);
                this.numTextChangedEH = new EventHandler(this.numTextChanged);
                this.numKeyDownEH = new KeyEventHandler(this.numKeyDown);
                this.fieldLinkDataEnterEH = new EventHandler(this.fieldLinkDataEnter);
                this.fieldLinkDataEH = new EventHandler(this.fieldLinkData);
                this.pictureBoxClick = new EventHandler(this.loadRecPagePic);
                this.btnClick = new EventHandler(this.medrecBtn_Click);
                this.diag_changedEH = new EventHandler(this.diag_changed);
                this.bill_changedEH = new EventHandler(this.bill_changed);
                this.linkCheckFieldEH = new EventHandler(this.linkCheckField);
                this.billLeave = new EventHandler(this.bill_leave);
                this.calcBmiEH = new EventHandler(this.calcBMI);
                this.dgvhandler = new DataGridViewCellEventHandler(this.fieldTextChanged);
                this.updateProbList = new EventHandler(this.updateProblemList);
                this.updateBillGrid = new EventHandler<normeto.libs.BillingGridControlEventArgs>(this.billGridCtrl_target);
                this.diagEnterEH = new EventHandler(this.diagEnter);
                this.diagLeaveEH = new EventHandler(this.diagLeave);
                this.billEnterEH = new EventHandler(this.billEnter);
                this.leaveRXEH = new EventHandler(this.textFieldLeaveRX);
                this.keyDownRXEH = new KeyEventHandler(this.textFieldKeyDownRX);
                this.showDEAEH = new EventHandler(this.showDea);
                this.linkCLExternalEH = new EventHandler(this.linkCLtoExternal);
                this.linkSPEH = new EventHandler(this.linkSPRX);
                this.linkCLEH = new EventHandler(this.linkCLRX);
                this.linkCLEH2 = new EventHandler(this.linkCLRX2);
                this.billModEH = new EventHandler(this.billMod_TextChanged);
            }
            // Without an expando and container nothing is built, but the duplicate check below
            // still runs.
            if (mcExpando != null && ((recPage.MedCompExpando)mcExpando).container != null)
            {
                if (curContainer != null)
                {
                    // A container given by the caller is built directly, and curTabIndx is
                    // ignored.
                    this.createField(curContainer, tabPage, editMode, this.allemps, stringBuilder);
                }
                else
                {
                    List<recPage.FieldContainer> list = (List<recPage.FieldContainer>)null;
                    if (curTabIndx.HasValue)
                    {
                        // Filtering happens under the container's LockObj into a separate list, so
                        // createField runs after the lock is released.
                        lock (((recPage.MedCompExpando)mcExpando).container.LockObj)
                        {
                            if (ValneVo.NotNullOrEmpty<recPage.FieldContainer>(((recPage.MedCompExpando)mcExpando).container.List))
                            {
                                // Keeps only containers that have a page on this tab and no
                                // controls yet. For example, with curTabIndx 2, a container on
                                // pages 2 and 5 with zero controls is kept.
                                list = Enumerable.ToList<recPage.FieldContainer>(Enumerable.Where<recPage.FieldContainer>(((recPage.MedCompExpando)mcExpando).container.List, (Func<recPage.FieldContainer, bool>)(c => Enumerable.Any<FieldPage>((IEnumerable<FieldPage>)c.pages, (Func<FieldPage, bool>)(fp => fp.page == curTabIndx.Value)) && c.fieldControls.Count == 0)));
                            }
                        }
                        // Drops any remaining container that also sits on a page listed in
                        // prevTabLoaded. If 5 is in prevTabLoaded, the container from the example
                        // above is removed.
                        if (ValneVo.NotNullOrEmpty<recPage.FieldContainer>(list))
                            list.RemoveAll((Predicate<recPage.FieldContainer>)(c => Enumerable.Any<FieldPage>((IEnumerable<FieldPage>)c.pages, (Func<FieldPage, bool>)(fp => this.prevTabLoaded.Contains(fp.page)))));
                    }
                    else
                    {
                        // With no tab index, every container is taken, with no lock and no check
                        // for existing controls.
                        list = ((recPage.MedCompExpando)mcExpando).container.ToList();
                    }
                    if (ValneVo.NotNullOrEmpty<recPage.FieldContainer>(list))
                    {
                        foreach (recPage.FieldContainer c in list)
                            this.createField(c, tabPage, editMode, this.allemps, stringBuilder);
                    }
                }
            }
            // Returns quietly unless edit mode collected some text.
            if (!editMode || stringBuilder.Length <= 0)
                return;

            MessageBox.Show("Please remove the duplicate Fields before continuining.\r\n\r\n" + stringBuilder.ToString());
        }

        /// <summary>
        /// Passes a null builder, so fields built through this overload have nothing to collect
        /// duplicates into.
        /// </summary>
        private void createField(recPage.FieldContainer fc, TabPage tabPage, bool editMode, normeto.libs.Employee[] emp)
        {
            this.createField(fc, tabPage, editMode, emp, (StringBuilder)null);
        }
    }
}
