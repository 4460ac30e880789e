/*
 * Builds report-card statistics for each configured date range from lists of invoices, insurance
 * payment rows, frame pages and contact orders. Each of the four methods loops over
 * data2.dateRangeDefinitionList. For each range it gets the ResultDataWrapper for each DataField
 * from generateReportData_initAndGetDataWrap and narrows its source list with
 * DataWrapper.getListInDateRange. It then adds into either the wrapper's value or its
 * categoryData_sorted_list. Most work is skipped unless the matching field is in
 * data2.dataCategoryList. Category and per-entity totals live in sorted lists, searched and
 * extended with the same comparer so that lookups keep finding earlier entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using System.Windows;
using System.Windows.Threading;
using normeto.libs;
using normeto.opti.utilities;
using Itenso.TimePeriod;

namespace ZendeNo
{
    public partial class DoctorReportCardTask : NORMETOTask
    {
        /// <summary>
        /// Adds invoice-based statistics: billed out and allocated revenue per billing category,
        /// insurance revenue by invoice date, patient and insurance accounts receivable, average
        /// revenue per patient, diagnosis-code counts, total billed out for the appointments
        /// crossover, and average revenue by sex and race. Totals are built per date range.
        /// Per-invoice amounts are collected first, and the averages and receivable figures are
        /// derived from them after every invoice in the range has been visited.
        /// </summary>
        private static void generateReportData_addCategoryStats_invoice(DoctorReportCardTaskData data2,
            EntityDataWrapper entityDateWrap, List<InvoiceDataWrapper> invDataWrap_startDateTimeSorted_list,
            List<ResultDataWrapper> template_dataWrap_dataCategoryAndDataNameSorted_list)
        {
            // One probe object per kind is created here and reused for every lookup below. Only
            // its key field (num, code, insid, id, acctid or Code) is set before each search. A
            // probe therefore never carries data between searches except the key that the next
            // search overwrites.
            DateRangeDataWrapper dateRangeDataWrap_search = new DateRangeDataWrapper();
            ResultDataWrapper dataWrap_search = new ResultDataWrapper();
            CategoryData categData_search = new CategoryData();
            PatientDataWrapper patDataWrap_search = new PatientDataWrapper();
            normeto.libs.Insurance ins_search = new normeto.libs.Insurance();
            EntityValue entityVal_search = new EntityValue();
            SelectableItem selItem_search = new SelectableItem();

            // Every date range is handled on its own. All the per-range accumulators below are
            // created or fetched inside this loop, so totals from one range never leak into
            // another.
            for (int i = 0; i < data2.dateRangeDefinitionList.Count; i++)
            {
                DateRangeDefinition dateRangeDef = data2.dateRangeDefinitionList[i];
                // Each call fetches the result wrapper for one DataField, this date range and this
                // entity. The same search probes are passed in so the helper can reuse them.
                ResultDataWrapper result_financial_totalBilledOutPerBillCategory = generateReportData_initAndGetDataWrap(
                    data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef,
                    entityDateWrap, dateRangeDataWrap_search, dataWrap_search,
                    DataField.Financial_TotalBilledOutPerBillingCategory);
                ResultDataWrapper result_financial_totalRevenuePerBillCategory = generateReportData_initAndGetDataWrap(
                    data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef,
                    entityDateWrap, dateRangeDataWrap_search, dataWrap_search,
                    DataField.Financial_TotalRevenuePerBillingCategory);
                ResultDataWrapper result_financial_revenueFromInss_basedOnInvoiceDate =
                    generateReportData_initAndGetDataWrap(data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef, entityDateWrap,
                        dateRangeDataWrap_search, dataWrap_search,
                        DataField.Financial_RevenueFromInsurances_BasedOnInvoiceDate);
                ResultDataWrapper result_financial_averageRevenuePerPatient = generateReportData_initAndGetDataWrap(
                    data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef,
                    entityDateWrap, dateRangeDataWrap_search, dataWrap_search,
                    DataField.Financial_AverageRevenuePerPatient);
                ResultDataWrapper result_financial_numberOfPatientsInAccountsReceivable =
                    generateReportData_initAndGetDataWrap(data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef, entityDateWrap,
                        dateRangeDataWrap_search, dataWrap_search,
                        DataField.Financial_NumberOfPatientsInAccountsReceivable);
                ResultDataWrapper result_financial_numberOfInssInAccountsReceivable =
                    generateReportData_initAndGetDataWrap(data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef, entityDateWrap,
                        dateRangeDataWrap_search, dataWrap_search,
                        DataField.Financial_NumberOfInsurancesInAccountsReceivable);
                ResultDataWrapper result_financial_totalPatientAccountsReceivable =
                    generateReportData_initAndGetDataWrap(data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef, entityDateWrap,
                        dateRangeDataWrap_search, dataWrap_search,
                        DataField.Financial_TotalForPatientsInAccountsReceivable);
                ResultDataWrapper result_financial_totalInsAccountsReceivable =
                    generateReportData_initAndGetDataWrap(data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef, entityDateWrap,
                        dateRangeDataWrap_search, dataWrap_search,
                        DataField.Financial_TotalForInsurancesInAccountsReceivable);
                ResultDataWrapper result_record_topDiagCodesUsed_invoice = generateReportData_initAndGetDataWrap(
                    data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef,
                    entityDateWrap, dateRangeDataWrap_search, dataWrap_search,
                    DataField.Records_TopDiagCodesUsedInvoice);
                // This call passes an extra "TotalBilledOut" argument that the other calls do not.
                ResultDataWrapper result_crossover_appts_per_sales = generateReportData_initAndGetDataWrap(
                    data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef,
                    entityDateWrap, dateRangeDataWrap_search, dataWrap_search,
                    DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut, "TotalBilledOut");
                ResultDataWrapper result_crossover_avgRevPerPatient_bySex = generateReportData_initAndGetDataWrap(
                    data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef,
                    entityDateWrap, dateRangeDataWrap_search, dataWrap_search,
                    DataField.Crossover_AverageRevenuePerPatientBySex);
                ResultDataWrapper result_crossover_avgRevPerPatient_byRace = generateReportData_initAndGetDataWrap(
                    data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef,
                    entityDateWrap, dateRangeDataWrap_search, dataWrap_search,
                    DataField.Crossover_AverageRevenuePerPatientByRace);

                // Only invoices that fall in the current date range are kept. The rest of the loop
                // body works on this subset.
                List<InvoiceDataWrapper> inDataWrap_inDateRange_list = DataWrapper.getListInDateRange(
                    data2.threadWrap, dateRangeDef, invDataWrap_startDateTimeSorted_list);
                
                // If no invoices fall in the range, nothing is added for it. The result wrappers
                // fetched above stay as the helper returned them.
                if (ValneVo.NotNullOrEmpty(inDataWrap_inDateRange_list))
                {
                    // The invoice scan runs only if at least one invoice-driven field is
                    // requested. This list must be kept in step with the fields handled inside the
                    // loop, or a newly added field would never be filled.
                    if (data2.dataCategoryList.Contains(DataField.Financial_TotalBilledOutPerBillingCategory) ||
                        data2.dataCategoryList.Contains(DataField.Financial_TotalRevenuePerBillingCategory) ||
                        data2.dataCategoryList.Contains(
                            DataField.Financial_RevenueFromInsurances_BasedOnInvoiceDate) ||
                        data2.dataCategoryList.Contains(DataField.Financial_AverageRevenuePerPatient) ||
                        data2.dataCategoryList.Contains(DataField.Financial_NumberOfPatientsInAccountsReceivable) ||
                        data2.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable) ||
                        data2.dataCategoryList.Contains(DataField.Financial_TotalForPatientsInAccountsReceivable) ||
                        data2.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable) ||
                        data2.dataCategoryList.Contains(DataField.Records_TopDiagCodesUsedInvoice) ||
                        data2.dataCategoryList.Contains(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut) ||
                        data2.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex) ||
                        data2.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
                    {
                        // Per-entity accumulators for this date range: by account id, by insurance
                        // id, by sex code and by race code. They start as null and are passed by
                        // ref to InsertIntoSortedList, which lets the helper assign them. Code
                        // after the loop checks them with NotNullOrEmpty for that reason.
                        List<EntityValue> entityValue_acctids_sorted_list = null;
                        List<EntityValue> entityValue_insids_sorted_list = null;
                        List<EntityValue> entityValue_sex_sorted_list = null;
                        List<EntityValue> entityValue_race_sorted_list = null;

                        for (int j = 0; j < inDataWrap_inDateRange_list.Count; j++)
                        {
                            InvoiceDataWrapper invDataWrap_inDateRange = inDataWrap_inDateRange_list[j];

                            // Quotes and voided invoices are left out of every statistic below.
                            if (invDataWrap_inDateRange.isQuote == false &&
                                !invDataWrap_inDateRange.isVoided())
                            {
                                // Billed out per billing category. Each non-void transaction with
                                // a category of zero or more adds its patient balance plus its
                                // insurance balance to that category. Transactions with a negative
                                // category are skipped.
                                if (data2.dataCategoryList.Contains(DataField.Financial_TotalBilledOutPerBillingCategory) &&
                                    ValneVo.NotNullOrEmpty(invDataWrap_inDateRange.transDataWrapList))
                                {   
                                    foreach (TransDataWrapper transDataWrap in invDataWrap_inDateRange.transDataWrapList)
                                    {
                                        if (transDataWrap.billCode_billCategory >= 0 && !transDataWrap.isVoid())
                                        {
                                            // Categories are keyed by the numeric billing category
                                            // and compared with CategoryData.CompareNum. The
                                            // insert further down must use the same comparer, or
                                            // later searches would miss entries.
                                            categData_search.num = transDataWrap.billCode_billCategory;
                                            CategoryData categData =
                                                ValneVo.SearchList_GetFirstMatching<CategoryData>(
                                                    categData_search,
                                                    result_financial_totalBilledOutPerBillCategory
                                                        .categoryData_sorted_list,
                                                    CategoryData.CompareNum());

                                            if (categData == null)
                                            {
                                                // A new category takes its display name from
                                                // data2.billGroupStrList at the index equal to the
                                                // category number. It is then inserted so the list
                                                // stays sorted by number.
                                                categData = new CategoryData(
                                                    ValneVo.getValueAtIndex(data2.billGroupStrList,
                                                        (int) transDataWrap.billCode_billCategory),
                                                    (int) transDataWrap.billCode_billCategory);
                                                ValneVo.InsertIntoSortedList<CategoryData>(
                                                    ref result_financial_totalBilledOutPerBillCategory
                                                        .categoryData_sorted_list, categData,
                                                    CategoryData.CompareNum());
                                            }

                                            // Both balances go through getMoneyDouble before they
                                            // are added. For example, converted values of 40
                                            // patient and 60 insurance add 100 to the category.
                                            categData.doubleValue += NORMETOAdmin.getMoneyDouble(transDataWrap.pat_bal) +
                                                                     NORMETOAdmin.getMoneyDouble(transDataWrap.ins_bal);
                                        }
                                    }
                                }
                                
                                // Insurance revenue by invoice date. Each non-voided payment row
                                // on the invoice that has an insurance id and a non-zero insurance
                                // balance is credited to an insurance.
                                if (data2.dataCategoryList.Contains(DataField.Financial_RevenueFromInsurances_BasedOnInvoiceDate)
                                    && ValneVo.NotNullOrEmpty(invDataWrap_inDateRange.transPayDataWrapList))
                                {
                                    foreach (TransPayDataWrapper transPayDataWrap in invDataWrap_inDateRange.transPayDataWrapList)
                                    {
                                        if (transPayDataWrap.insid > 0 && !transPayDataWrap.isVoided() &&
                                            transPayDataWrap.ins_bal != 0)
                                        {
                                            // The payment's insurance is looked up in
                                            // data2.insurance_insidSorted_list by insid. Rows
                                            // whose insurance is not found there are skipped.
                                            ins_search.insid = transPayDataWrap.insid;
                                            normeto.libs.Insurance ins = ValneVo.SearchList_GetFirstMatching<normeto.libs.Insurance>(ins_search, data2.insurance_insidSorted_list, normeto.libs.Insurance.CompareId());

                                            if (ins != null)
                                            {
                                                // An insurance with a positive ParentId is replaced
                                                // by its parent, so payments to a child insurance
                                                // are grouped under the parent's category number.
                                                if (ins.ParentId > 0)
                                                {
                                                    ins_search.insid = ins.ParentId;
                                                    ins = ValneVo.SearchList_GetFirstMatching<normeto.libs.Insurance>(ins_search, data2.insurance_insidSorted_list, normeto.libs.Insurance.CompareId());
                                                }

                                                categData_search.num = ins.insid;
                                                CategoryData categData =
                                                    ValneVo.SearchList_GetFirstMatching<CategoryData>(
                                                        categData_search,
                                                        result_financial_revenueFromInss_basedOnInvoiceDate
                                                            .categoryData_sorted_list,
                                                        CategoryData.CompareNum());

                                                if (categData == null)
                                                {
                                                    categData = new CategoryData(ins.Name, transPayDataWrap.insid);
                                                    ValneVo.InsertIntoSortedList<CategoryData>(
                                                        ref result_financial_revenueFromInss_basedOnInvoiceDate
                                                            .categoryData_sorted_list, categData,
                                                        CategoryData.CompareNum());
                                                }

                                                // The sign of ins_bal is flipped before it is added.
                                                // A payment row holding -75 in ins_bal therefore
                                                // adds 75 after getMoneyDouble conversion.
                                                categData.doubleValue += NORMETOAdmin.getMoneyDouble(transPayDataWrap.ins_bal * -1);
                                            }
                                        }
                                    }
                                }

                                // Patient receivables and average revenue per patient share one
                                // accumulator keyed by account id. Per account, doubleValue sums
                                // the patient billed-out amount and doubleValue2 sums what the
                                // patient paid, across all of the account's invoices in this
                                // range.
                                if (data2.dataCategoryList.Contains(DataField.Financial_AverageRevenuePerPatient) ||
                                    data2.dataCategoryList.Contains(DataField.Financial_NumberOfPatientsInAccountsReceivable) || 
                                    data2.dataCategoryList.Contains(DataField.Financial_TotalForPatientsInAccountsReceivable))
                                {
                                    // Invoices without a positive acctid are not attributed to any
                                    // patient account.
                                    if (invDataWrap_inDateRange.acctid > 0)
                                    {
                                        double billedOut = NORMETOAdmin.getMoneyDouble(invDataWrap_inDateRange.getPatBilledOut());
                                        // Only payments with paidby Patient are counted here. A
                                        // TransPTypes value of -1, made by casting, is passed as
                                        // the type argument.
                                        double paid = NORMETOAdmin.getMoneyDouble(invDataWrap_inDateRange.getPaid(InvoiceDataWrapper.paidby.Patient, (normeto.libs.TransP.TransPTypes) (-1)));

                                        entityVal_search.id = invDataWrap_inDateRange.acctid;
                                        EntityValue val = ValneVo.SearchList_GetFirstMatching<EntityValue>(entityVal_search, entityValue_acctids_sorted_list, EntityValue.CompareId());

                                        // The first invoice seen for an account creates its
                                        // EntityValue. Later invoices for the same acctid find it
                                        // through CompareId and add to it.
                                        if (val == null)
                                        {
                                            val = new EntityValue(invDataWrap_inDateRange.acctid);
                                            ValneVo.InsertIntoSortedList(ref entityValue_acctids_sorted_list, val, EntityValue.CompareId());
                                        }

                                        val.doubleValue += billedOut;
                                        val.doubleValue2 += paid;
                                    }
                                }
                                
                                // Insurance receivables use a second accumulator keyed by
                                // insurance id. Per insurance, doubleValue sums the amount billed
                                // and doubleValue2 sums the amount paid, from each invoice in the
                                // range.
                                if (data2.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable) ||
                                    data2.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable))
                                {
                                    // getInsidList supplies the insurance ids on this invoice.
                                    // Each id is resolved in data2.insurance_insidSorted_list and
                                    // ids not found there are skipped.
                                    List<int> insId_list = invDataWrap_inDateRange.getInsidList();

                                    if (ValneVo.NotNullOrEmpty(insId_list))
                                    {
                                        foreach (int insId in insId_list)
                                        {
                                            ins_search.insid = insId;
                                            normeto.libs.Insurance ins = ValneVo.SearchList_GetFirstMatching<normeto.libs.Insurance>(ins_search, data2.insurance_insidSorted_list, normeto.libs.Insurance.CompareId());

                                            if (ins != null)
                                            {
                                                // As with payments, a child insurance is folded into
                                                // its parent. Billed and paid amounts are then asked
                                                // for under the parent's insid, and the entity is
                                                // keyed by that parent id.
                                                if (ins.ParentId > 0)
                                                {
                                                    ins_search.insid = ins.ParentId;
                                                    ins = ValneVo.SearchList_GetFirstMatching<normeto.libs.Insurance>(ins_search, data2.insurance_insidSorted_list, normeto.libs.Insurance.CompareId());
                                                }

                                                double billedOut = NORMETOAdmin.getMoneyDouble(invDataWrap_inDateRange.getInsBilled(ins.insid));
                                                double paid = NORMETOAdmin.getMoneyDouble(invDataWrap_inDateRange.getInsPaid(ins.insid));

                                                entityVal_search.id = ins.insid;
                                                EntityValue val = ValneVo.SearchList_GetFirstMatching<EntityValue>(entityVal_search, entityValue_insids_sorted_list, EntityValue.CompareId());

                                                if (val == null)
                                                {
                                                    val = new EntityValue(ins.insid);
                                                    ValneVo.InsertIntoSortedList(ref entityValue_insids_sorted_list, val, EntityValue.CompareId());
                                                }

                                                val.doubleValue += billedOut;
                                                val.doubleValue2 += paid;
                                            }
                                        }
                                    }
                                }
                                
                                // Revenue per billing category spreads the invoice's total paid
                                // over its categories in proportion to each transaction's share of
                                // the invoice's total billed out. The invoice needs both
                                // transactions and payment rows.
                                if (data2.dataCategoryList.Contains(
                                        DataField.Financial_TotalRevenuePerBillingCategory) &&
                                    ValneVo.NotNullOrEmpty(invDataWrap_inDateRange.transDataWrapList) &&
                                    ValneVo.NotNullOrEmpty(invDataWrap_inDateRange.transPayDataWrapList))
                                {
                                    // Both invoice-wide totals are computed once per invoice,
                                    // before the per-transaction loop divides by the billed-out
                                    // total.
                                    double cumulativeTotalBilledOut_invoice =
                                        NORMETOAdmin.getMoneyDouble(invDataWrap_inDateRange.getTotalBilledOut());
                                    double cumulativeTotalPaid_invoice =
                                        NORMETOAdmin.getMoneyDouble(invDataWrap_inDateRange.getPaid());

                                    foreach (TransDataWrapper transDataWrap in invDataWrap_inDateRange.transDataWrapList)
                                    {
                                        if (transDataWrap.billCode_billCategory >= 0 && !transDataWrap.isVoid())
                                        {
                                            // A transaction is allocated revenue only if its
                                            // patient or its insurance balance is at least 1. Raw
                                            // balances of 0.50 and 0.25 would skip it.
                                            if (transDataWrap.pat_bal >= 1 || transDataWrap.ins_bal >= 1)
                                            {
                                                categData_search.num = transDataWrap.billCode_billCategory;
                                                CategoryData categData =
                                                    ValneVo.SearchList_GetFirstMatching<CategoryData>(
                                                        categData_search,
                                                        result_financial_totalRevenuePerBillCategory
                                                            .categoryData_sorted_list,
                                                        CategoryData.CompareNum());

                                                if (categData == null)
                                                {
                                                    categData = new CategoryData(
                                                        ValneVo.getValueAtIndex(data2.billGroupStrList,
                                                            (int) transDataWrap.billCode_billCategory),
                                                        (int) transDataWrap.billCode_billCategory);
                                                    ValneVo.InsertIntoSortedList<CategoryData>(
                                                        ref result_financial_totalRevenuePerBillCategory
                                                            .categoryData_sorted_list, categData,
                                                        CategoryData.CompareNum());
                                                }

                                                // Example: an invoice billed out 200 in total and
                                                // paid 150. A transaction with 30 patient and 20
                                                // insurance balance has a share of 50 / 200 = 0.25,
                                                // so 150 * 0.25 = 37.5 goes to its category.
                                                double percentOfTotalTransactions =
                                                    (NORMETOAdmin.getMoneyDouble(transDataWrap.pat_bal) +
                                                     NORMETOAdmin.getMoneyDouble(transDataWrap.ins_bal))
                                                    / cumulativeTotalBilledOut_invoice;
                                                double amtAllocatedToCategory =
                                                    cumulativeTotalPaid_invoice * percentOfTotalTransactions;
                                                categData.doubleValue += amtAllocatedToCategory;
                                            }
                                        }
                                    }
                                }
                                
                                // Diagnosis codes are counted per occurrence on non-quote,
                                // non-voided invoices. They are keyed by CodeStr with
                                // CategoryData.CompareCode, so the same code on two invoices adds
                                // 2 to one entry.
                                if (data2.dataCategoryList.Contains(DataField.Records_TopDiagCodesUsedInvoice) &&
                                    ValneVo.NotNullOrEmpty(invDataWrap_inDateRange.diagCodeList))
                                {
                                    foreach (normeto.libs.Code diag in invDataWrap_inDateRange.diagCodeList)
                                    {
                                        categData_search.code = diag.CodeStr;
                                        CategoryData categData = ValneVo.SearchList_GetFirstMatching<CategoryData>(
                                            categData_search,
                                            result_record_topDiagCodesUsed_invoice.categoryData_sorted_list,
                                            CategoryData.CompareCode());

                                        if (categData == null)
                                        {
                                            // A new diagnosis entry uses the code's Description as
                                            // its label and CodeStr as its key.
                                            categData = new CategoryData(diag.Description, diag.CodeStr);
                                            ValneVo.InsertIntoSortedList<CategoryData>(
                                                ref result_record_topDiagCodesUsed_invoice.categoryData_sorted_list,
                                                categData, CategoryData.CompareCode());
                                        }

                                        categData.doubleValue++;
                                    }
                                }
                                
                                // For invoices tied to an account, the invoice's total billed out
                                // is added to the single value of the
                                // appointments-versus-billed-out result. Invoices whose total is
                                // not positive add nothing.
                                if (data2.dataCategoryList.Contains(
                                    DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut) &&
                                    invDataWrap_inDateRange.acctid > 0)
                                {
                                    double cumulativeTotalBilledOut_invoice =
                                        NORMETOAdmin.getMoneyDouble(invDataWrap_inDateRange.getTotalBilledOut());

                                    if (cumulativeTotalBilledOut_invoice > 0 &&
                                        data2.dataCategoryList.Contains(DataField.Crossover_NumberOfAppointmentsVsTotalBilledOut))
                                    {
                                        // value is read back as a double, added to, and stored
                                        // again, so it must already hold a double when the first
                                        // invoice arrives.
                                        result_crossover_appts_per_sales.value = (double) result_crossover_appts_per_sales.value + cumulativeTotalBilledOut_invoice;
                                    }
                                }
                                
                                // Average revenue by sex and by race use only invoices with an
                                // account id and a positive total paid. The patient record is
                                // found by acctid in
                                // data2.ReportData.patientDataWrap_acctidSorted_list.
                                if (data2.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex) ||
                                    data2.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace))
                                {
                                    if (invDataWrap_inDateRange.acctid > 0)
                                    {
                                        double cumulativeTotalPaid_invoice =
                                            NORMETOAdmin.getMoneyDouble(invDataWrap_inDateRange.getPaid());

                                        if (cumulativeTotalPaid_invoice > 0)
                                        {
                                            patDataWrap_search.acctid = invDataWrap_inDateRange.acctid;
                                            PatientDataWrapper patDataWrap = ValneVo.SearchList_GetFirstMatching(
                                                patDataWrap_search,
                                                data2.ReportData.patientDataWrap_acctidSorted_list,
                                                DataWrapper.CompareAcctid());

                                            if (data2.dataCategoryList.Contains(
                                                DataField.Crossover_AverageRevenuePerPatientBySex))
                                            {
                                                // The sex accumulator is keyed by the string form of
                                                // patDataWrap.sex. Each entry gathers the account
                                                // ids in idList and the paid totals in doubleValue2.
                                                entityVal_search.code = patDataWrap.sex.ToString();
                                                EntityValue entityVal = ValneVo.SearchList_GetFirstMatching<EntityValue>(
                                                    entityVal_search, entityValue_sex_sorted_list,
                                                    EntityValue.CompareCode());

                                                if (entityVal == null)
                                                {
                                                    entityVal = new EntityValue(patDataWrap.sex.ToString());
                                                    ValneVo.InsertIntoSortedList<EntityValue>(
                                                        ref entityValue_sex_sorted_list, entityVal,
                                                        EntityValue.CompareCode());
                                                }

                                                // The invoice's acctid is added to the group's
                                                // idList with NORMETOLong.CompareNormal. The size of
                                                // idList later becomes the divisor for the group's
                                                // average.
                                                ValneVo.InsertIntoSortedList<long>(ref entityVal.idList,
                                                    invDataWrap_inDateRange.acctid, NORMETOLong.CompareNormal(), false);
                                                entityVal.doubleValue2 += cumulativeTotalPaid_invoice;
                                            }

                                            // The race breakdown runs only when the patient has a
                                            // race item with a non-empty Code. Patients without
                                            // one are left out of the race averages.
                                            if (data2.dataCategoryList.Contains(
                                                DataField.Crossover_AverageRevenuePerPatientByRace) &&
                                                patDataWrap.raceSi != null &&
                                                !string.IsNullOrEmpty(patDataWrap.raceSi.Code))
                                            {
                                                entityVal_search.code = patDataWrap.raceSi.Code;
                                                EntityValue entityVal = ValneVo.SearchList_GetFirstMatching<EntityValue>(
                                                    entityVal_search, entityValue_race_sorted_list,
                                                    EntityValue.CompareCode());

                                                if (entityVal == null)
                                                {
                                                    entityVal = new EntityValue(patDataWrap.raceSi.Code);
                                                    ValneVo.InsertIntoSortedList<EntityValue>(
                                                        ref entityValue_race_sorted_list, entityVal,
                                                        EntityValue.CompareCode());
                                                }

                                                ValneVo.InsertIntoSortedList<long>(ref entityVal.idList,
                                                    invDataWrap_inDateRange.acctid, NORMETOLong.CompareNormal(), false);
                                                entityVal.doubleValue2 += cumulativeTotalPaid_invoice;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Average revenue per patient is the sum of patient payments
                        // (doubleValue2) over all accounts, divided by the number of accounts
                        // seen. For example, accounts that paid 100, 50 and 0 give 150 / 3 = 50.
                        // NotNullOrEmpty keeps the count above zero.
                        if (data2.dataCategoryList.Contains(DataField.Financial_AverageRevenuePerPatient) &&
                            ValneVo.NotNullOrEmpty(entityValue_acctids_sorted_list))
                        {
                            double cumulativeTotal_acctReceivable_pat = 0;
                            
                            foreach (EntityValue entityVal in entityValue_acctids_sorted_list)
                            {
                                cumulativeTotal_acctReceivable_pat += entityVal.doubleValue2;
                            }

                            result_financial_averageRevenuePerPatient.value = cumulativeTotal_acctReceivable_pat / entityValue_acctids_sorted_list.Count;
                        }

                        // Patient receivables: per account, amount = billed out minus paid. The
                        // total adds every amount, negatives included, but the count only includes
                        // accounts with a positive amount. For amounts 200 and -30 the total is
                        // 170 and the count is 1.
                        if (data2.dataCategoryList.Contains(DataField.Financial_NumberOfPatientsInAccountsReceivable) ||
                            data2.dataCategoryList.Contains(DataField.Financial_TotalForPatientsInAccountsReceivable))
                        {
                            if (ValneVo.NotNullOrEmpty(entityValue_acctids_sorted_list))
                            {
                                int rsrvCount_acctsReceivable_pat = 0;
                                double cumulativeTotal_acctsReceivable_pat = 0;
                                
                                foreach (EntityValue entityVal in entityValue_acctids_sorted_list)
                                {
                                    double amount = entityVal.doubleValue - entityVal.doubleValue2;
                                    cumulativeTotal_acctsReceivable_pat += amount;

                                    if (amount > 0)
                                    {
                                        rsrvCount_acctsReceivable_pat++;
                                    }
                                }

                                if (data2.dataCategoryList.Contains(DataField.Financial_NumberOfPatientsInAccountsReceivable))
                                {
                                    result_financial_numberOfPatientsInAccountsReceivable.value = rsrvCount_acctsReceivable_pat;
                                }

                                if (data2.dataCategoryList.Contains(DataField.Financial_TotalForPatientsInAccountsReceivable))
                                {
                                    result_financial_totalPatientAccountsReceivable.value = cumulativeTotal_acctsReceivable_pat;
                                }
                            }
                        }

                        // Insurance receivables follow the same billed-minus-paid rule per
                        // insurance. Only insurances with a positive amount are counted and given
                        // a category row.
                        if (data2.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable) ||
                            data2.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable))
                        {
                            if (ValneVo.NotNullOrEmpty(entityValue_insids_sorted_list))
                            {
                                int rsrvCount_acctsReceivable_ins = 0;
                                
                                foreach (EntityValue entityVal in entityValue_insids_sorted_list)
                                {
                                    double amount = entityVal.doubleValue - entityVal.doubleValue2;
                                    
                                    if (amount > 0)
                                    {
                                        rsrvCount_acctsReceivable_ins++;

                                        if (data2.dataCategoryList.Contains(DataField.Financial_TotalForInsurancesInAccountsReceivable))
                                        {
                                            // Each insurance id occurs once in
                                            // entityValue_insids_sorted_list, so its category
                                            // value is assigned the amount rather than added to.
                                            categData_search.num = entityVal.id;
                                            CategoryData categData = ValneVo.SearchList_GetFirstMatching<CategoryData>(
                                                categData_search,
                                                result_financial_totalInsAccountsReceivable.categoryData_sorted_list,
                                                CategoryData.CompareNum());

                                            if (categData == null)
                                            {
                                                // The category label is the Name of the insurance
                                                // whose insid equals the entity id. The entity ids
                                                // are already parent-resolved above.
                                                ins_search.insid = (int) entityVal.id;
                                                categData = new CategoryData(
                                                    ValneVo.SearchList_GetFirstMatching<normeto.libs.Insurance>(
                                                        ins_search, data2.insurance_insidSorted_list,
                                                        normeto.libs.Insurance.CompareId()).Name, (int) entityVal.id);
                                                ValneVo.InsertIntoSortedList(
                                                    ref result_financial_totalInsAccountsReceivable
                                                        .categoryData_sorted_list, categData, CategoryData.CompareNum());
                                            }

                                            categData.doubleValue = amount;
                                        }
                                    }
                                }

                                if (data2.dataCategoryList.Contains(DataField.Financial_NumberOfInsurancesInAccountsReceivable))
                                {
                                    result_financial_numberOfInssInAccountsReceivable.value = rsrvCount_acctsReceivable_ins;
                                }
                            }
                        }
                        
                        // Average revenue per sex: each group with a positive paid total gets a
                        // category row keyed by its code. The row's value is that total divided by
                        // the number of entries in the group's idList.
                        if (data2.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientBySex) &&
                            ValneVo.NotNullOrEmpty(entityValue_sex_sorted_list ))
                        {
                            foreach (EntityValue entityVal in entityValue_sex_sorted_list)
                            {
                                double totalPaid_sex = entityVal.doubleValue2;
                                if (totalPaid_sex > 0)
                                {
                                    categData_search.code = entityVal.code;
                                    CategoryData categData = ValneVo.SearchList_GetFirstMatching(categData_search,
                                        result_crossover_avgRevPerPatient_bySex.categoryData_sorted_list,
                                        CategoryData.CompareCode());

                                    if (categData == null)
                                    {
                                        string sexStr = null;

                                        // The codes "M" and "F" get the labels "Male" and
                                        // "Female". Any other sex string is labelled "Unknown" but
                                        // still keeps its own code as the key.
                                        if (entityVal.code.Equals("M"))
                                        {
                                            sexStr = "Male";
                                        }
                                        else if (entityVal.code.Equals("F"))
                                        {
                                            sexStr = "Female";
                                        }
                                        else
                                        {
                                            sexStr = "Unknown";
                                        }

                                        categData = new CategoryData(sexStr, entityVal.code);
                                        ValneVo.InsertIntoSortedList<CategoryData>(
                                            ref result_crossover_avgRevPerPatient_bySex.categoryData_sorted_list,
                                            categData, CategoryData.CompareCode());
                                    }

                                    // For example, a group with 300 paid across an idList of 2
                                    // entries gets 300 / 2 = 150. idList holds at least one entry,
                                    // because each group is created together with its first acctid
                                    // insert.
                                    categData.doubleValue = (double) totalPaid_sex / ValneVo.getCount(entityVal.idList);
                                }
                            }
                        }
                        
                        // Average revenue per race follows the same rule as the sex breakdown,
                        // keyed by the race code.
                        if (data2.dataCategoryList.Contains(DataField.Crossover_AverageRevenuePerPatientByRace) &&
                            ValneVo.NotNullOrEmpty(entityValue_race_sorted_list ))
                        {
                            foreach (EntityValue entityVal in entityValue_race_sorted_list)
                            {
                                double totalPaid_race = entityVal.doubleValue2;
                                if (totalPaid_race > 0)
                                {
                                    categData_search.code = entityVal.code;
                                    CategoryData categData = ValneVo.SearchList_GetFirstMatching(categData_search,
                                        result_crossover_avgRevPerPatient_byRace.categoryData_sorted_list,
                                        CategoryData.CompareCode());

                                    if (categData == null)
                                    {
                                        // The race label is the Text of the item with this Code in
                                        // SelectableItem.getRaceCodeSortedList, searched with
                                        // SelectableItem.CompareCode.
                                        selItem_search.Code = entityVal.code;
                                        categData = new CategoryData(ValneVo.SearchList_GetFirstMatching<SelectableItem>(
                                            selItem_search, SelectableItem.getRaceCodeSortedList(),
                                            SelectableItem.CompareCode()).Text, entityVal.code);
                                        ValneVo.InsertIntoSortedList<CategoryData>(
                                            ref result_crossover_avgRevPerPatient_byRace.categoryData_sorted_list,
                                            categData, CategoryData.CompareCode());
                                    }

                                    categData.doubleValue = (double) totalPaid_race / ValneVo.getCount(entityVal.idList);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds insurance revenue based on payment date. Each payment row is placed by its own date
        /// rather than its invoice's date, then credited to its insurance, or to the parent
        /// insurance when ParentId is positive, with the sign of ins_bal flipped.
        /// </summary>
        private static void
            generateReportData_addCategoryStats_transPay(DoctorReportCardTaskData data2,
            EntityDataWrapper entityDateWrap, List<TransPayDataWrapper> transPayDataWrap_startDateTimeSorted_list,
            List<ResultDataWrapper> template_dataWrap_dataCategoryAndDataNameSorted_list)
        {
            DateRangeDataWrapper dateRangeDataWrap_search = new DateRangeDataWrapper();
            ResultDataWrapper dataWrap_search = new ResultDataWrapper();
            CategoryData categData_search = new CategoryData();
            PatientDataWrapper patDataWrap_search = new PatientDataWrapper();
            normeto.libs.Insurance ins_search = new normeto.libs.Insurance();
            EntityValue entityVal_search = new EntityValue();
            SelectableItem selItem_search = new SelectableItem();

            for (int i = 0; i < data2.dateRangeDefinitionList.Count; i++)
            {
                DateRangeDefinition dateRangeDef = data2.dateRangeDefinitionList[i];
                // Only one result wrapper is needed per date range here: revenue from insurances
                // by payment date.
                ResultDataWrapper result_financial_revenueFromInss_basedOnPaymentDate =
                    generateReportData_initAndGetDataWrap(data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef, entityDateWrap,
                        dateRangeDataWrap_search, dataWrap_search,
                        DataField.Financial_RevenueFromInsurances_BasedOnPaymentDate);

                // The payment rows are narrowed to the current date range the same way invoices
                // are in the invoice method.
                List<TransPayDataWrapper> tranPayDataWrap_inDateRange_list = DataWrapper.getListInDateRange(
                    data2.threadWrap, dateRangeDef, transPayDataWrap_startDateTimeSorted_list);
                
                if (ValneVo.NotNullOrEmpty(tranPayDataWrap_inDateRange_list))
                {
                    if (data2.dataCategoryList.Contains(
                            DataField.Financial_RevenueFromInsurances_BasedOnPaymentDate))
                    {
                        for (int j = 0; j < tranPayDataWrap_inDateRange_list.Count; j++)
                        {
                            TransPayDataWrapper tranPayDataWrap_inDateRange =
                                tranPayDataWrap_inDateRange_list[j];
                            
                            // Payments are skipped if their invoice is a quote or voided, or if
                            // the payment itself is voided. These checks read invDataWrap, so each
                            // payment row is expected to carry its invoice.
                            if (tranPayDataWrap_inDateRange.invDataWrap.isQuote == false &&
                                !tranPayDataWrap_inDateRange.invDataWrap.isVoided() &&
                                !tranPayDataWrap_inDateRange.isVoided())
                            {
                                // Besides the checks above, a payment needs a positive insid and a
                                // non-zero insurance balance to count.
                                if (data2.dataCategoryList.Contains(
                                        DataField.Financial_RevenueFromInsurances_BasedOnPaymentDate) &&
                                    tranPayDataWrap_inDateRange.insid > 0 &&
                                    !tranPayDataWrap_inDateRange.invDataWrap.isVoided() &&
                                    !tranPayDataWrap_inDateRange.isVoided() &&
                                    tranPayDataWrap_inDateRange.ins_bal != 0)
                                {
                                    ins_search.insid = tranPayDataWrap_inDateRange.insid;
                                    normeto.libs.Insurance ins = ValneVo.SearchList_GetFirstMatching<normeto.libs.Insurance>(ins_search, data2.insurance_insidSorted_list, normeto.libs.Insurance.CompareId());
                                    
                                    if (ins != null)
                                    {
                                        // A child insurance is replaced by its parent, so revenue
                                        // groups under the parent's category number as in the
                                        // invoice-date version.
                                        if (ins.ParentId > 0)
                                        {
                                            ins_search.insid = ins.ParentId;
                                            ins = ValneVo.SearchList_GetFirstMatching<normeto.libs.Insurance>(ins_search, data2.insurance_insidSorted_list, normeto.libs.Insurance.CompareId());
                                        }
                                        categData_search.num = ins.insid;
                                        CategoryData categData =
                                            ValneVo.SearchList_GetFirstMatching<CategoryData>(
                                                categData_search,
                                                result_financial_revenueFromInss_basedOnPaymentDate
                                                    .categoryData_sorted_list,
                                                CategoryData.CompareNum());

                                        if (categData == null)
                                        {
                                            categData = new CategoryData(ins.Name, tranPayDataWrap_inDateRange.insid);
                                            ValneVo.InsertIntoSortedList<CategoryData>(
                                                ref result_financial_revenueFromInss_basedOnPaymentDate
                                                    .categoryData_sorted_list, categData,
                                                CategoryData.CompareNum());
                                        }

                                        // Flipping the sign turns an ins_bal of -120 into 120 of
                                        // revenue for the category, after getMoneyDouble.
                                        categData.doubleValue += NORMETOAdmin.getMoneyDouble(tranPayDataWrap_inDateRange.ins_bal * -1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Counts frame pages per date range. Each page in the range that is not marked deleted
        /// adds one to the total-frames-sold result.
        /// </summary>
        private static void
            generateReportData_addCategoryStats_framePageData(DoctorReportCardTaskData data2,
            EntityDataWrapper entityDateWrap, List<FramePageDataWrapper> framePageDataWrap_startDateTimeSorted_list,
            List<ResultDataWrapper> template_dataWrap_dataCategoryAndDataNameSorted_list)
        {
            DateRangeDataWrapper dateRangeDataWrap_search = new DateRangeDataWrapper();
            ResultDataWrapper dataWrap_search = new ResultDataWrapper();
            CategoryData categData_search = new CategoryData();

            for (int i = 0; i < data2.dateRangeDefinitionList.Count; i++)
            {
                DateRangeDefinition dateRangeDef = data2.dateRangeDefinitionList[i];
                // The wrapper's value is the running count for this date range and entity.
                ResultDataWrapper result_financial_totalFramesSold = generateReportData_initAndGetDataWrap(
                    data2.dataCategoryList, template_dataWrap_dataCategoryAndDataNameSorted_list, dateRangeDef,
                    entityDateWrap, dateRangeDataWrap_search, dataWrap_search, DataField.Financial_TotalFramesSold);

                List<FramePageDataWrapper> framePageDataWrap_inDateRange_list = DataWrapper.getListInDateRange(
                    data2.threadWrap, dateRangeDef, framePageDataWrap_startDateTimeSorted_list);
                
                if (ValneVo.NotNullOrEmpty(framePageDataWrap_inDateRange_list))
                {
                    for (int j = 0; j < framePageDataWrap_inDateRange_list.Count; j++)
                    {
                        if (framePageDataWrap_inDateRange_list[j].deleted == false)
                        {
                            // The count is read back as an int, incremented, and stored again.
                            // Three non-deleted pages in a range starting from 0 give 3.
                            result_financial_totalFramesSold.value =
                                (int) result_financial_totalFramesSold.value + 1;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Counts contact lens orders per date range in the same way. Each order in the range that
        /// is not marked deleted adds one to the total-contact-lens-sold result.
        /// </summary>
        private static void
            generateReportData_addCategoryStats_contactOrderData(DoctorReportCardTaskData data2,
            EntityDataWrapper entityDateWrap, List<ContactOrderDataWrapper> contOrderDataWrap_startDateTimeSorted_list,
            List<ResultDataWrapper> template_dataWrap_dataCategoryAndDataNameSorted_list)
        {
            DateRangeDataWrapper dateRangeDataWrap_search = new DateRangeDataWrapper();
            ResultDataWrapper dataWrap_search = new ResultDataWrapper();
            CategoryData categData_search = new CategoryData();

            for (int i = 0; i < data2.dateRangeDefinitionList.Count; i++)
            {
                DateRangeDefinition dateRangeDef = data2.dateRangeDefinitionList[i];
                // One result wrapper per date range holds the contact lens count.
                ResultDataWrapper result_financial_totalContactLensSold =
                    generateReportData_initAndGetDataWrap(data2.dataCategoryList,
                        template_dataWrap_dataCategoryAndDataNameSorted_list,
                        dateRangeDef, entityDateWrap, dateRangeDataWrap_search, dataWrap_search,
                        DataField.Financial_TotalContactLensSold);

                List<ContactOrderDataWrapper> contOrderDataWrap_inDateRange_list = DataWrapper.getListInDateRange(
                    data2.threadWrap, dateRangeDef, contOrderDataWrap_startDateTimeSorted_list);
                
                if (ValneVo.NotNullOrEmpty(contOrderDataWrap_inDateRange_list))
                {
                    for (int j = 0; j < contOrderDataWrap_inDateRange_list.Count; j++)
                    {
                        if (contOrderDataWrap_inDateRange_list[j].deleted == false)
                        {
                            // As with frames, the value must already hold an int for this cast.
                            // Deleted orders leave it unchanged.
                            result_financial_totalContactLensSold.value =
                                (int) result_financial_totalContactLensSold.value + 1;
                        }
                    }
                }
            }
        }
    }
}
