/*
 * Builds one spreadsheet laid out as a grid. Column 0 lists the date ranges, and each employee,
 * then each location, gets a block of one or two columns per data category. populateExcelWb makes
 * several passes over the same task data: it sizes the grid, writes two header rows, writes the
 * date-range labels down column 0, then writes every entity's values per category and date range.
 * All passes share two reusable search-key objects, and they must run in this order because later
 * passes write into the table the sizing passes allocate.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Export;
using normeto.opti.utilities;

namespace ZendeNo {
    public partial class DoctorReportCardTask : NORMETOTask {

//--------//--------//--------//--------//

		private static void populateExcelWb(DoctorReportCardTaskData taskData, ExcelWorkbook excelWb) {

			//        columns: Date Range, then for every Employee/Location one or two columns per data category
			int numCols = 1; //    #cols = date range column + the data category columns of every employee/location
			DateRangeDefinition DER = new DateRangeDefinition();
			// drDataWrap and resultDataWrap are search keys, not results. Before each ValneVo
			// search, its fields (dataField and dateRangeDef, or DataField) are overwritten and
			// the key is passed with a comparer. Any new lookup must set every field its comparer
			// reads first, or a category or date range left over from an earlier iteration is
			// matched.
			DateRangeDataWrapper drDataWrap = new DateRangeDataWrapper();
			ResultDataWrapper resultDataWrap = new ResultDataWrapper();
			
			// Column sizing for employees. Only the first entry of dateRangeDefinitionList is
			// consulted, so that list must be non-empty. Each employee must have a wrapper for
			// every category in that first range, because the search result is dereferenced
			// without a null check.
			if( ValneVo.NotNullOrEmpty(taskData.empDataWrap_empidSorted_list) ) {
				
				for (int i = 0; i < taskData.empDataWrap_empidSorted_list.Count; i++) {
					EmployeeEntityDataWrapper  empDataWrap = taskData.empDataWrap_empidSorted_list[i];
					int empCols = 0;
					
					for(int j = 0; j < taskData.dataCategoryList.Count; j++){
						DataField datacat = taskData.dataCategoryList[j];
						drDataWrap.dataField = datacat;
						drDataWrap.dateRangeDef = taskData.dateRangeDefinitionList[0];
						// The comparer matches on data category and date-range start time, which
						// is why both key fields are set just above on every pass of the loop.
						DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, empDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
						resultDataWrap.DataField = datacat;
						// Keeps only this category's results; their number and their types decide
						// how wide the category's block is.
						List<ResultDataWrapper> tempResultDataWrap_listByEmp = ValneVo.SearchList_GetAllMatching(resultDataWrap, tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory());
						int tempConcatenatedDataCols = 1; //any data category always has at least one column
						
						if(tempResultDataWrap_listByEmp.Count > 1){ //then this data category has more than one value (e.g. shifts)
							tempConcatenatedDataCols = 2;
						}
						// This loop can only raise the width from 1 to 2, so a category block is
						// never wider than two columns, however many results it has.
						for(int k = 0; k < tempResultDataWrap_listByEmp.Count; k++){
							ResultDataWrapper tempResultDataWrap = tempResultDataWrap_listByEmp[k];
							if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempConcatenatedDataCols < 2) { //graph values need a name and a value column
								tempConcatenatedDataCols = 2;
							}
							if( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Value) && !string.IsNullOrEmpty(tempResultDataWrap.DataName)  && tempConcatenatedDataCols < 2 ){ //named values need a name and a value column
								tempConcatenatedDataCols = 2;
							}
						}
						// Example: categories of widths 1, 2 and 2 give the employee 5 columns;
						// two such employees plus the date-range column make numCols = 1 + 5 + 5 =
						// 11.
						empCols = empCols + tempConcatenatedDataCols;
					}
					numCols = numCols + empCols;
				}
			}
			
			// Locations are sized by the same width rule. Their blocks sit to the right of all
			// employee blocks, so numCols covers both lists; with both lists empty, only the
			// date-range column is counted.
			if( ValneVo.NotNullOrEmpty(taskData.locDataWrap_locidSorted_list) ) {
				
				for (int i = 0; i < taskData.locDataWrap_locidSorted_list.Count; i++) {
					LocationDataWrapper  locDataWrap = taskData.locDataWrap_locidSorted_list[i];
					int locCols = 0;
					
					for(int j = 0; j < taskData.dataCategoryList.Count; j++){
						DataField datacat = taskData.dataCategoryList[j];
						drDataWrap.dataField = datacat;
						drDataWrap.dateRangeDef = taskData.dateRangeDefinitionList[0];
						// Same lookup as for employees, against the location's own list sorted by
						// category and date-range start.
						DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, locDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
						resultDataWrap.DataField = datacat;
						List<ResultDataWrapper> tempResultDataWrap_listByLoc = ValneVo.SearchList_GetAllMatching(resultDataWrap, tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory());
						int tempConcatenatedDataCols = 1; //any data category always has at least one column
						
						if(tempResultDataWrap_listByLoc.Count > 1){ //then this data category has more than one value (e.g. shifts)
							tempConcatenatedDataCols = 2;
						}
						for(int k = 0; k < tempResultDataWrap_listByLoc.Count; k++){
							ResultDataWrapper tempResultDataWrap = tempResultDataWrap_listByLoc[k];
							if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempConcatenatedDataCols < 2) { //graph values need a name and a value column
								tempConcatenatedDataCols = 2;
							}
							if( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Value) && !string.IsNullOrEmpty(tempResultDataWrap.DataName)  && tempConcatenatedDataCols < 2 ){ //named values need a name and a value column
								tempConcatenatedDataCols = 2;
							}
						}
						locCols = locCols + tempConcatenatedDataCols;
					}
					// The location's block width is the sum of its category widths, just as for an
					// employee.
					numCols = numCols + locCols;
				}
			}
			
			/*   Rows:  we need an additional TWO HEADER ROWS that show staff member name and data categories...so add the two extra rows here */
			int numRows = 2; //    #rows = 2 + rows of every date range

			//     We have to calculate # of rows based on both staff employee, and location
			//        Rows that may be different because employees might have different numbers of multiple time-cats "in the same time range"
			//        Also because different values within the same data category (e.g. Procs, EMR sections) creates different numbers of rows	
			for (int i = 0; i < taskData.dateRangeDefinitionList.Count; i++) {
				
				// Row sizing. For every date range and category, the number of result positions is
				// taken from the first employee, or the first location when there are no
				// employees. Every other entity is then read at the same positions.
				DateRangeDefinition DRforRows = taskData.dateRangeDefinitionList[i];
				for (int j = 0; j < taskData.dataCategoryList.Count; j++) {
					
					DataField datacat2 = taskData.dataCategoryList[j];
					drDataWrap.dataField = datacat2;
					drDataWrap.dateRangeDef = DRforRows;
					int? numOfDataRowsInDateRange = null; 
					
					if( ValneVo.NotNullOrEmpty(taskData.empDataWrap_empidSorted_list) ) {
						EmployeeEntityDataWrapper tempEmpDataWrap = taskData.empDataWrap_empidSorted_list[0];
						
						DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, tempEmpDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
						// getCount counts the wrapper's whole result list, not a category-filtered
						// one. That count bounds resulNum below, where it indexes each entity's
						// category-filtered list.
						numOfDataRowsInDateRange = ValneVo.getCount(tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list);
					} 
					else if ( ValneVo.NotNullOrEmpty(taskData.locDataWrap_locidSorted_list) ) {
						LocationDataWrapper tempLocDataWrap = taskData.locDataWrap_locidSorted_list[0];
						DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, tempLocDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
						numOfDataRowsInDateRange = ValneVo.getCount(tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list);
					}
					
										
					// Each result position takes as many rows as the longest Graph category-data
					// list found at that position across all employees and locations, and at least
					// one row, because graph entries are written one per row.
					for (int resulNum = 0; resulNum < (int)numOfDataRowsInDateRange; resulNum++ ) {
						int maxRowsFromConcatnatedData = 1;	
						if ( ValneVo.NotNullOrEmpty(taskData.empDataWrap_empidSorted_list) ) {			
							
							for (int k = 0; k < taskData.empDataWrap_empidSorted_list.Count; k++) {
								EmployeeEntityDataWrapper  empDataWrap = taskData.empDataWrap_empidSorted_list[k];
								DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, empDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
								resultDataWrap.DataField = datacat2;
								// Indexing with [resulNum] throws ArgumentOutOfRangeException if
								// this employee has fewer results of the category than the first
								// entity. The wrapper found above is also used without a null
								// check.
								ResultDataWrapper tempResultDataWrap = ValneVo.SearchList_GetAllMatching(resultDataWrap, tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory())[resulNum];
								
								if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempResultDataWrap.categoryData_valueDescSorted_list != null && tempResultDataWrap.categoryData_valueDescSorted_list.Count > maxRowsFromConcatnatedData ){
									maxRowsFromConcatnatedData = tempResultDataWrap.categoryData_valueDescSorted_list.Count;
								}
							}
						}
						
						// Locations are checked as well as employees, so the row count is shared
						// by every entity in the sheet.
						if ( ValneVo.NotNullOrEmpty(taskData.locDataWrap_locidSorted_list) ) {			
							
							for (int k = 0; k < taskData.locDataWrap_locidSorted_list.Count; k++) {
								LocationDataWrapper  locDataWrap = taskData.locDataWrap_locidSorted_list[k];
								DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, locDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
								resultDataWrap.DataField = datacat2;
								// Same position lookup for the location; it too must have at least
								// resulNum + 1 results of this category.
								ResultDataWrapper tempResultDataWrap = ValneVo.SearchList_GetAllMatching(resultDataWrap, tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory())[resulNum];
								if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempResultDataWrap.categoryData_valueDescSorted_list != null && tempResultDataWrap.categoryData_valueDescSorted_list.Count > maxRowsFromConcatnatedData ){
									maxRowsFromConcatnatedData = tempResultDataWrap.categoryData_valueDescSorted_list.Count;
								}
							}
						}
						
						// Example: at one position an employee's Graph has 3 entries and a
						// location's Graph has 5, so the position adds 5 rows; a following Value
						// position adds 1, so this category adds 6. numRows sums these over every
						// category and date range, on top of the two header rows.
						numRows = numRows + maxRowsFromConcatnatedData;
						
					}
				}
			}
			

			    //      Initialise excel object table
				object[][] table;
				// One style slot per table cell; both jagged arrays have the same numRows by
				// numCols shape and are passed together to addSheet.
				NPOI.SS.UserModel.ICellStyle[][] stylesArr;
							
				table = new object[numRows][];
				stylesArr = new NPOI.SS.UserModel.ICellStyle[numRows][];
				
				// Every row is allocated to the full width numCols, so any row can be addressed by
				// any column index below numCols.
				for (int i=0; i<numRows; i++){
					table[i] = new object[numCols];
					stylesArr[i] = new NPOI.SS.UserModel.ICellStyle[numCols];
				}
				
				
			//      NOW create the actual rows, columns and data entries!!
			
			int rowIDCounter = 0; int colIDCounter = 1; int dataRowIDCounter = 1;	
			/*		FIRST PART BEGIN HERE (ROWS 1-2, COLS 2-N): HEADER ROWS WITH EMP/LOC AND DATA CATEGORIES 
					(Row 1 holds the employee/location name, row 2 the description of each data category)
			*/ 
			if( ValneVo.NotNullOrEmpty(taskData.empDataWrap_empidSorted_list) ) {	
				
				// Header pass. colIDCounter places each entity's name in row 0 above the first
				// column of its block. dataRowIDCounter places each category label in row 1 and is
				// never reset, so it runs on across all employees and then all locations.
				for (int i = 0; i < taskData.empDataWrap_empidSorted_list.Count; i++) {
					EmployeeEntityDataWrapper  empDataWrap = taskData.empDataWrap_empidSorted_list[i];
					// The employee's Description_Emp_Loc goes into row 0 at the start of its
					// block.
					table[rowIDCounter][colIDCounter]   = empDataWrap.Description_Emp_Loc; 
					
					//count how many columns each data category of this employee needs and write its header
				    int maxRowsFromConcatenatedData = 0;
					
					for(int j = 0; j < taskData.dataCategoryList.Count; j++){
						DataField datacat = taskData.dataCategoryList[j];
						drDataWrap.dataField = datacat;
						drDataWrap.dateRangeDef = taskData.dateRangeDefinitionList[0];
						// Widths are looked up in the first date range, exactly as in column
						// sizing, so the headers line up with the columns counted into numCols.
						DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, empDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
						resultDataWrap.DataField = datacat;
						List<ResultDataWrapper> tempResultDataWrap_listByEmp = ValneVo.SearchList_GetAllMatching(resultDataWrap, tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory());
						// tempConcatenatedDataRows holds a column width, computed by the same
						// 1-or-2 rule used for numCols.
						int tempConcatenatedDataRows = 1; //any data category always has at least one column
						
						if(tempResultDataWrap_listByEmp.Count > 1){ //then this data category has more than one value (e.g. shifts)
							tempConcatenatedDataRows = 2;
						}
						for(int k = 0; k < tempResultDataWrap_listByEmp.Count; k++){
							ResultDataWrapper tempResultDataWrap = tempResultDataWrap_listByEmp[k];
							if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempConcatenatedDataRows < 2) { //graph values need a name and a value column
								tempConcatenatedDataRows = 2;
							}
							if( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Value) && !string.IsNullOrEmpty(tempResultDataWrap.DataName)  && tempConcatenatedDataRows < 2 ){ //named values need a name and a value column
								tempConcatenatedDataRows = 2;
							}
								
						}
						// The category label goes in row 1 above the block's first column; in a
						// two-wide block the second header cell stays null.
						table[rowIDCounter+1][dataRowIDCounter] = MeldeVo.GetEnumDescription(datacat);
						dataRowIDCounter = dataRowIDCounter+tempConcatenatedDataRows;
						maxRowsFromConcatenatedData = maxRowsFromConcatenatedData+tempConcatenatedDataRows;
						
						
					}
					// Example: widths 1, 2 and 2 put the name at column 1 and the labels at
					// columns 1, 2 and 4; the next entity's block starts at column 6.
					colIDCounter = colIDCounter +maxRowsFromConcatenatedData;
				
				}	
			
			} 
			
			
			// Location headers continue from the colIDCounter and dataRowIDCounter values left by
			// the employee headers, so location blocks follow the employee blocks.
			if( ValneVo.NotNullOrEmpty(taskData.locDataWrap_locidSorted_list) ) {	
				
				for (int i = 0; i < taskData.locDataWrap_locidSorted_list.Count; i++) {
					LocationDataWrapper  locDataWrap = taskData.locDataWrap_locidSorted_list[i];
					// Locations are labelled with loc.name rather than a description field.
					table[rowIDCounter][colIDCounter]   = locDataWrap.loc.name;
				  
				    int maxRowsFromConcatenatedData = 0;
					
					for(int j = 0; j < taskData.dataCategoryList.Count; j++){
						DataField datacat = taskData.dataCategoryList[j];
						drDataWrap.dataField = datacat;
						drDataWrap.dateRangeDef = taskData.dateRangeDefinitionList[0];
						DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, locDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
						resultDataWrap.DataField = datacat;
						List<ResultDataWrapper> tempResultDataWrap_listByEmp = ValneVo.SearchList_GetAllMatching(resultDataWrap, tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory());
						int tempConcatenatedDataRows = 1; //any data category always has at least one column
						
						if(tempResultDataWrap_listByEmp.Count > 1){ //then this data category has more than one value (e.g. shifts)
							tempConcatenatedDataRows = 2;
						}
						for(int k = 0; k < tempResultDataWrap_listByEmp.Count; k++){
							ResultDataWrapper tempResultDataWrap = tempResultDataWrap_listByEmp[k];
							if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempConcatenatedDataRows < 2) { //graph values need a name and a value column
								tempConcatenatedDataRows = 2;
							}
							if( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Value) && !string.IsNullOrEmpty(tempResultDataWrap.DataName)  && tempConcatenatedDataRows < 2 ){ //named values need a name and a value column
								tempConcatenatedDataRows = 2;
							}
								
						}
						// Same row-1 category label as for employees, at the running
						// dataRowIDCounter.
						table[rowIDCounter+1][dataRowIDCounter] = MeldeVo.GetEnumDescription(datacat);
						dataRowIDCounter = dataRowIDCounter+tempConcatenatedDataRows;
						maxRowsFromConcatenatedData = maxRowsFromConcatenatedData+tempConcatenatedDataRows;
						
						
					}
					// Moves to the next location's block by the sum of its category widths.
					colIDCounter = colIDCounter +maxRowsFromConcatenatedData;
				
				
				}	
			
			}
			
			
			/*				DONE!! HEADER ROWS WITH EMP/LOC AND DATA CATEGORIES 
			*/ 
			
			rowIDCounter = 2; //the first two rows are the header rows
			// The first data row is 2 because rows 0 and 1 hold the headers.
			colIDCounter = 0; //the first column holds the date ranges
			/*		SECOND PART BEGINS HERE (ROWS 3-END, COL 1): COLUMN SECTION WITH DATERANGE AND NUMBER OF ROWS IN DATERANGE
			*/
			for (int i = 0; i < taskData.dateRangeDefinitionList.Count; i++) {
				// Each date range gets a band of rows, and its label sits in the band's first row.
				DateRangeDefinition tempDRdef = taskData.dateRangeDefinitionList[i];
				table[rowIDCounter][colIDCounter]   = tempDRdef.description;
				
				// thisDraMaxRows is the band height. For each category, the rows per result
				// position are added up using the same per-position rule as row sizing, and the
				// band takes the tallest category; numRows adds the categories together instead.
				// Example: categories needing 6 and 2 rows give a band of 6 rows.
				int thisDraMaxRows = 0;
				for (int j = 0; j < taskData.dataCategoryList.Count; j++) {
					DataField datacat2 = taskData.dataCategoryList[j];
					drDataWrap.dataField = datacat2;
					drDataWrap.dateRangeDef = tempDRdef;
					int tempMaxRowsFromConcatenatedTimeCats = 0;
					int? numOfDataRowsInDateRange = null; 
					
					// The position count again comes from the first employee, or else the first
					// location, so the band heights match the positions read during row sizing.
					if( ValneVo.NotNullOrEmpty(taskData.empDataWrap_empidSorted_list) ) {
						EmployeeEntityDataWrapper tempEmpDataWrap = taskData.empDataWrap_empidSorted_list[0];
						
						DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, tempEmpDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
						numOfDataRowsInDateRange = ValneVo.getCount(tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list);
					} 
					else if ( ValneVo.NotNullOrEmpty(taskData.locDataWrap_locidSorted_list) ) {
						LocationDataWrapper tempLocDataWrap = taskData.locDataWrap_locidSorted_list[0];
						DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, tempLocDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
						numOfDataRowsInDateRange = ValneVo.getCount(tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list);
					}
					
										
					// At least one of the employee or location lists must be non-empty here,
					// because numOfDataRowsInDateRange is only assigned inside those branches.
					for (int resulNum = 0; resulNum < numOfDataRowsInDateRange.Value; resulNum++ ) {
						int maxRowsFromConcatnatedData = 1;	
						if ( ValneVo.NotNullOrEmpty(taskData.empDataWrap_empidSorted_list) ) {			
							
							for (int k = 0; k < taskData.empDataWrap_empidSorted_list.Count; k++) {
								EmployeeEntityDataWrapper  empDataWrap = taskData.empDataWrap_empidSorted_list[k];
								DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, empDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
								resultDataWrap.DataField = datacat2;
								ResultDataWrapper tempResultDataWrap = ValneVo.SearchList_GetAllMatching(resultDataWrap, tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory())[resulNum];
								// Only Graph results can make a position taller than one row;
								// Value results always take exactly one.
								if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempResultDataWrap.categoryData_valueDescSorted_list != null && tempResultDataWrap.categoryData_valueDescSorted_list.Count > maxRowsFromConcatnatedData ){
									maxRowsFromConcatnatedData = tempResultDataWrap.categoryData_valueDescSorted_list.Count;
								}
							}
						}
						
						if ( ValneVo.NotNullOrEmpty(taskData.locDataWrap_locidSorted_list) ) {			
							
							for (int k = 0; k < taskData.locDataWrap_locidSorted_list.Count; k++) {
								LocationDataWrapper  locDataWrap = taskData.locDataWrap_locidSorted_list[k];
								DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, locDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
								resultDataWrap.DataField = datacat2;
								ResultDataWrapper tempResultDataWrap = ValneVo.SearchList_GetAllMatching(resultDataWrap, tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory())[resulNum];
								if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempResultDataWrap.categoryData_valueDescSorted_list != null && tempResultDataWrap.categoryData_valueDescSorted_list.Count > maxRowsFromConcatnatedData ){
									maxRowsFromConcatnatedData = tempResultDataWrap.categoryData_valueDescSorted_list.Count;
								}
							}
						}
						
						// Positions stack vertically within a category, so their heights are added
						// rather than maximised.
						tempMaxRowsFromConcatenatedTimeCats = tempMaxRowsFromConcatenatedTimeCats + maxRowsFromConcatnatedData;
						
					}
					
					// Categories share the band side by side in different columns, so only the
					// tallest one decides the band height.
					if(tempMaxRowsFromConcatenatedTimeCats > thisDraMaxRows){
						thisDraMaxRows = tempMaxRowsFromConcatenatedTimeCats;
					}
				}
				
				// The next date range's label starts directly below this band.
				rowIDCounter = rowIDCounter +thisDraMaxRows;
			}
			

			// The value pass starts in the first data column; rowIDCounter is reset to 2 again for
			// each category below.
			rowIDCounter = 1; colIDCounter = 1; //start again in the first data column below the headers
			
			/*
				THIRD PART BEGINS HERE (ROWS 3 to N, COLS 2 to N): DATA VALUES OF EVERY DATA CATEGORY PER DATE RANGE
				
				This is for employees.
			*/ 
			if( ValneVo.NotNullOrEmpty(taskData.empDataWrap_empidSorted_list) ) {	
			
				// Value pass for employees. For each employee and each category, it walks down the
				// date-range bands, writing into that category's columns starting at colIDCounter.
				for (int i = 0; i < taskData.empDataWrap_empidSorted_list.Count; i++) {
					EmployeeEntityDataWrapper  empDataWrap = taskData.empDataWrap_empidSorted_list[i];
					for (int j = 0; j < taskData.dataCategoryList.Count; j++) {
						DataField datacat = taskData.dataCategoryList[j];
						// Every category restarts at row 2, so all categories of all entities
						// share the same date-range bands.
						rowIDCounter = 2;
						int maxColsForDataCategoryTimeRange = 1;
						
						for (int k = 0; k < taskData.dateRangeDefinitionList.Count; k++) {
							DateRangeDefinition tempDRdef = taskData.dateRangeDefinitionList[k];
							int maxRowsForDataCategory = 0;
						
							// Recomputes the band height for this date range over all categories,
							// just as in the label pass, so each band's values start on the row of
							// its date-range label.
							for (int w = 0; w < taskData.dataCategoryList.Count; w++) {
								DataField datacat2 = taskData.dataCategoryList[w];
								
								
								drDataWrap.dataField = datacat2;
								drDataWrap.dateRangeDef = tempDRdef;
								
								int tempMaxRowsFromConcatenatedTimeCats = 0;
								int? numOfDataRowsInDateRange = null; 
								
								// The position count here comes from the first employee, not from
								// the employee being written, so the band height is the same for
								// every entity.
								if( ValneVo.NotNullOrEmpty(taskData.empDataWrap_empidSorted_list) ) {
									EmployeeEntityDataWrapper tempEmpDataWrap = taskData.empDataWrap_empidSorted_list[0];
									
									DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, tempEmpDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
									numOfDataRowsInDateRange = ValneVo.getCount(tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list);
								} 
								else if ( ValneVo.NotNullOrEmpty(taskData.locDataWrap_locidSorted_list) ) {
									LocationDataWrapper tempLocDataWrap = taskData.locDataWrap_locidSorted_list[0];
									DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, tempLocDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
									numOfDataRowsInDateRange = ValneVo.getCount(tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list);
								}
								
									
								// Same rule as before: each position takes the longest Graph list
								// among all entities, at least one row, and the positions are
								// summed per category.
								for (int resulNum = 0; resulNum < numOfDataRowsInDateRange.Value; resulNum++ ) {
									int maxRowsFromConcatenationData = 1;	
									if ( ValneVo.NotNullOrEmpty(taskData.empDataWrap_empidSorted_list) ) {			
										
										for (int m = 0; m < taskData.empDataWrap_empidSorted_list.Count; m++) {
											EmployeeEntityDataWrapper  tempEmpDataWrap = taskData.empDataWrap_empidSorted_list[m];
											DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, tempEmpDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
											resultDataWrap.DataField = datacat2;
											ResultDataWrapper tempResultDataWrap = ValneVo.SearchList_GetAllMatching(resultDataWrap, tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory())[resulNum];
											if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempResultDataWrap.categoryData_valueDescSorted_list != null && tempResultDataWrap.categoryData_valueDescSorted_list.Count > maxRowsFromConcatenationData ){
												maxRowsFromConcatenationData = tempResultDataWrap.categoryData_valueDescSorted_list.Count;
											}
										}
									}
									
									if ( ValneVo.NotNullOrEmpty(taskData.locDataWrap_locidSorted_list) ) {			
										
										for (int m = 0; m < taskData.locDataWrap_locidSorted_list.Count; m++) {
											LocationDataWrapper  tempLocDataWrap = taskData.locDataWrap_locidSorted_list[m];
											DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, tempLocDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
											resultDataWrap.DataField = datacat2;
											ResultDataWrapper tempResultDataWrap = ValneVo.SearchList_GetAllMatching(resultDataWrap, tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory())[resulNum];
											if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempResultDataWrap.categoryData_valueDescSorted_list != null && tempResultDataWrap.categoryData_valueDescSorted_list.Count > maxRowsFromConcatenationData ){
												maxRowsFromConcatenationData = tempResultDataWrap.categoryData_valueDescSorted_list.Count;
											}
										}
									}								
									
									tempMaxRowsFromConcatenatedTimeCats = tempMaxRowsFromConcatenatedTimeCats + maxRowsFromConcatenationData;									
								}
								// The band for this date range is the tallest category across all
								// categories.
								if(tempMaxRowsFromConcatenatedTimeCats > maxRowsForDataCategory){
									maxRowsForDataCategory = tempMaxRowsFromConcatenatedTimeCats;
								}
							}
							
							//Get row and col size of the employee column table data time category section size
							drDataWrap.dataField = datacat;
							// The key is set back to the outer category and the current date range
							// to find this employee's own results.
							drDataWrap.dateRangeDef = tempDRdef;
							DateRangeDataWrapper catDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, empDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
							// dataRowsInDateRange counts the wrapper's whole result list and
							// bounds the writes below; the category-filtered list indexed there
							// must be at least that long.
							int dataRowsInDateRange = ValneVo.getCount(catDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list);
							
							resultDataWrap.DataField = datacat;
							// These filtered results decide both the block width and what gets
							// written.
							List<ResultDataWrapper> tempResultDataWrap_listByEmp = ValneVo.SearchList_GetAllMatching(resultDataWrap, catDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory());
							int tempConcatenatedTimeCats = 1; //any cat has at least one data column
							if(tempResultDataWrap_listByEmp.Count > 1){ //then this data category has more than one value (e.g. shifts)
								tempConcatenatedTimeCats = 2;
							}
							
							for(int m = 0; m < tempResultDataWrap_listByEmp.Count; m++){
								ResultDataWrapper tempResultDataWrap = tempResultDataWrap_listByEmp[m];
								if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempConcatenatedTimeCats < 2) { //graph values need a name and a value column
									tempConcatenatedTimeCats = 2;
								}
								if( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Value) && !string.IsNullOrEmpty(tempResultDataWrap.DataName)  && tempConcatenatedTimeCats < 2 ){ //named values need a name and a value column
									tempConcatenatedTimeCats = 2;
								}
									
							}
							
							// The block width is the widest this category needs in any date range,
							// and at least 1.
							if(tempConcatenatedTimeCats > maxColsForDataCategoryTimeRange){
								maxColsForDataCategoryTimeRange = tempConcatenatedTimeCats;
							}
							
							//write the values of this data category into the rows of the date range
							int resultRowIDCounter = rowIDCounter;
							for(int m = 0; m < dataRowsInDateRange; m++){
								ResultDataWrapper tempResultDataWrap = tempResultDataWrap_listByEmp[m];
								// Each Graph category-data entry takes one row, with its name in
								// the block's first column and getDoubleValue in the second.
								// Example: a Graph with 3 entries starting at row 2 fills rows 2
								// to 4, and a Value after it goes in row 5.
								if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) ) {
									if ( tempResultDataWrap.categoryData_valueDescSorted_list != null ) {
										for(int n = 0; n < tempResultDataWrap.categoryData_valueDescSorted_list.Count; n++){
											CategoryData catData = tempResultDataWrap.categoryData_valueDescSorted_list[n];
											table[resultRowIDCounter][colIDCounter] = catData.name;
											table[resultRowIDCounter][colIDCounter+1] = catData.getDoubleValue(tempResultDataWrap);
											resultRowIDCounter++;
										}
									}
								}
								else if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Value) ) {
									// A named Value is written as a name and value pair across
									// both columns.
									if ( !string.IsNullOrEmpty(tempResultDataWrap.DataName) ) {
										table[resultRowIDCounter][colIDCounter] = tempResultDataWrap.DataName;
										table[resultRowIDCounter][colIDCounter+1] = tempResultDataWrap.getFormattedValueString();
									}
									else {
										// An unnamed Value writes only the formatted value, in the
										// first column.
										table[resultRowIDCounter][colIDCounter] = tempResultDataWrap.getFormattedValueString();
									}
									// A Value always takes one row; results that are neither Graph
									// nor Value write nothing and take no row.
									resultRowIDCounter++;
								}
							}

							// The band advance uses the shared band height, not the rows this
							// employee wrote, so entities stay aligned even when one has fewer
							// graph entries.
							rowIDCounter =  maxRowsForDataCategory + rowIDCounter;
						
						}

						// Moves right by this category's widest block before writing the next
						// category.
						colIDCounter = maxColsForDataCategoryTimeRange +colIDCounter;
						
					}
					
				} 
			}
			
			
			// Location values are written the same way. colIDCounter is not reset, so location
			// blocks continue to the right of the employee blocks.
			if( ValneVo.NotNullOrEmpty(taskData.locDataWrap_locidSorted_list) ) {	
			
				for (int i = 0; i < taskData.locDataWrap_locidSorted_list.Count; i++) {
					LocationDataWrapper  locDataWrap = taskData.locDataWrap_locidSorted_list[i];
					for (int j = 0; j < taskData.dataCategoryList.Count; j++) {
						DataField datacat = taskData.dataCategoryList[j];
						rowIDCounter = 2;
						int maxColsForDataCategoryTimeRange = 1;
						
						for (int k = 0; k < taskData.dateRangeDefinitionList.Count; k++) {
							DateRangeDefinition tempDRdef = taskData.dateRangeDefinitionList[k];
							int maxRowsForDataCategory = 0;
						
							for (int w = 0; w < taskData.dataCategoryList.Count; w++) {
								DataField datacat2 = taskData.dataCategoryList[w];
								
								
								drDataWrap.dataField = datacat2;
								drDataWrap.dateRangeDef = tempDRdef;
								
								int tempMaxRowsFromConcatenatedTimeCats = 0;
								int? numOfDataRowsInDateRange = null; 
								
								// Band heights still come from the first employee when employees
								// exist, so the location bands match the employee bands and the
								// date-range labels.
								if( ValneVo.NotNullOrEmpty(taskData.empDataWrap_empidSorted_list) ) {
									EmployeeEntityDataWrapper tempEmpDataWrap = taskData.empDataWrap_empidSorted_list[0];
									
									DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, tempEmpDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
									numOfDataRowsInDateRange = ValneVo.getCount(tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list);
								} 
								else if ( ValneVo.NotNullOrEmpty(taskData.locDataWrap_locidSorted_list) ) {
									LocationDataWrapper tempLocDataWrap = taskData.locDataWrap_locidSorted_list[0];
									DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, tempLocDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
									numOfDataRowsInDateRange = ValneVo.getCount(tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list);
								}
								
									
								for (int resulNum = 0; resulNum < numOfDataRowsInDateRange.Value; resulNum++ ) {
									int maxRowsFromConcatenationData = 1;	
									if ( ValneVo.NotNullOrEmpty(taskData.empDataWrap_empidSorted_list) ) {			
										
										for (int m = 0; m < taskData.empDataWrap_empidSorted_list.Count; m++) {
											EmployeeEntityDataWrapper  tempEmpDataWrap = taskData.empDataWrap_empidSorted_list[m];
											DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, tempEmpDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
											resultDataWrap.DataField = datacat2;
											ResultDataWrapper tempResultDataWrap = ValneVo.SearchList_GetAllMatching(resultDataWrap, tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory())[resulNum];
											if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempResultDataWrap.categoryData_valueDescSorted_list != null && tempResultDataWrap.categoryData_valueDescSorted_list.Count > maxRowsFromConcatenationData ){
												maxRowsFromConcatenationData = tempResultDataWrap.categoryData_valueDescSorted_list.Count;
											}
										}
									}
									
									if ( ValneVo.NotNullOrEmpty(taskData.locDataWrap_locidSorted_list) ) {			
										
										for (int m = 0; m < taskData.locDataWrap_locidSorted_list.Count; m++) {
											LocationDataWrapper  tempLocDataWrap = taskData.locDataWrap_locidSorted_list[m];
											DateRangeDataWrapper tempDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, tempLocDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
											resultDataWrap.DataField = datacat2;
											// Every location must also hold at least resulNum + 1
											// results of this category at this position.
											ResultDataWrapper tempResultDataWrap = ValneVo.SearchList_GetAllMatching(resultDataWrap, tempDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory())[resulNum];
											if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempResultDataWrap.categoryData_valueDescSorted_list != null && tempResultDataWrap.categoryData_valueDescSorted_list.Count > maxRowsFromConcatenationData ){
												maxRowsFromConcatenationData = tempResultDataWrap.categoryData_valueDescSorted_list.Count;
											}
										}
									}								
									
									tempMaxRowsFromConcatenatedTimeCats = tempMaxRowsFromConcatenatedTimeCats + maxRowsFromConcatenationData;									
								}
								if(tempMaxRowsFromConcatenatedTimeCats > maxRowsForDataCategory){
									maxRowsForDataCategory = tempMaxRowsFromConcatenatedTimeCats;
								}
							}
							
							//Get row and col size of the location column table data time category section size
							drDataWrap.dataField = datacat;
							drDataWrap.dateRangeDef = tempDRdef;
							// This location's own wrapper for the outer category and the current
							// date range supplies the values written below.
							DateRangeDataWrapper catDraDataWrap = ValneVo.SearchList_GetFirstMatching(drDataWrap, locDataWrap.dateRangeDataWrap_dataCategoryAndDateRangeStartTimeSorted_list, DateRangeDataWrapper.CompareDataCategoryAndDateRangeStartTime());
							int dataRowsInDateRange = ValneVo.getCount(catDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list);
							
							resultDataWrap.DataField = datacat;
							// The filtered list of this location's results decides both its block
							// width and the cells written.
							List<ResultDataWrapper> tempResultDataWrap_listByEmp = ValneVo.SearchList_GetAllMatching(resultDataWrap, catDraDataWrap.resultDataWrap_dataCategoryAndDataNameSorted_list, ResultDataWrapper.CompareDataCategory());
							int tempConcatenatedTimeCats = 1; //any cat has at least one data column
							if(tempResultDataWrap_listByEmp.Count > 1){ //then this data category has more than one value (e.g. shifts)
								tempConcatenatedTimeCats = 2;
							}
							
							for(int m = 0; m < tempResultDataWrap_listByEmp.Count; m++){
								ResultDataWrapper tempResultDataWrap = tempResultDataWrap_listByEmp[m];
								if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) && tempConcatenatedTimeCats < 2) { //graph values need a name and a value column
									tempConcatenatedTimeCats = 2;
								}
								if( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Value) && !string.IsNullOrEmpty(tempResultDataWrap.DataName)  && tempConcatenatedTimeCats < 2 ){ //named values need a name and a value column
									tempConcatenatedTimeCats = 2;
								}
									
							}
							
							if(tempConcatenatedTimeCats > maxColsForDataCategoryTimeRange){
								maxColsForDataCategoryTimeRange = tempConcatenatedTimeCats;
							}
							
							//write the values of this data category into the rows of the date range
							int resultRowIDCounter = rowIDCounter;
							// Same write rules as for employees: Graph entries one per row, Value
							// results one row each.
							for(int m = 0; m < dataRowsInDateRange; m++){
								ResultDataWrapper tempResultDataWrap = tempResultDataWrap_listByEmp[m];
								if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Graph) ) {
									if ( tempResultDataWrap.categoryData_valueDescSorted_list != null ) {
										for(int n = 0; n < tempResultDataWrap.categoryData_valueDescSorted_list.Count; n++){
											CategoryData catData = tempResultDataWrap.categoryData_valueDescSorted_list[n];
											table[resultRowIDCounter][colIDCounter] = catData.name;
											// The graph value goes in the block's second column,
											// next to its category name.
											table[resultRowIDCounter][colIDCounter+1] = catData.getDoubleValue(tempResultDataWrap);
											resultRowIDCounter++;
										}
									}
								}
								else if ( tempResultDataWrap.dataType.Equals(ResultDataWrapper.DataType.Value) ) {
									if ( !string.IsNullOrEmpty(tempResultDataWrap.DataName) ) {
										table[resultRowIDCounter][colIDCounter] = tempResultDataWrap.DataName;
										table[resultRowIDCounter][colIDCounter+1] = tempResultDataWrap.getFormattedValueString();
									}
									else {
										// An unnamed Value fills only the first column of the
										// block.
										table[resultRowIDCounter][colIDCounter] = tempResultDataWrap.getFormattedValueString();
									}
									// Rows advance only for written Value results and for graph
									// entries.
									resultRowIDCounter++;
								}
							}

							// Moves down by the shared band height to keep the location's values
							// aligned with the date-range labels.
							rowIDCounter =  maxRowsForDataCategory + rowIDCounter;
						
						}

						// Moves right by the category's widest block.
						colIDCounter = maxColsForDataCategoryTimeRange +colIDCounter;
						
					}
					
				} 
			}


			// The filled table and its same-shaped style array are added to the workbook as a
			// single sheet named Sheet1.
			excelWb.addSheet(table, "Sheet1", stylesArr);
		}

//--------//--------//--------//--------//

	}

}
