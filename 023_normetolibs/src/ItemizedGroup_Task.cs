/*
 * Static handlers that run a task held in an ItemizedGroup_TaskData and update the order-group and
 * result-group list containers on that data object. Each handler first checks that the data is an
 * ItemizedGroup_TaskData and throws a bare Exception if it is not. The two getList handlers do an
 * incremental refresh. They query rows using the held container's LastRefreshDateTime, wrap the
 * rows as a refresh list, and merge them into the held container, stamped with a time read before
 * the query. resultGroup_retrieve reports its outcome through the data's error tracker.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Windows;

namespace normeto.libs
{
	public class ItemizedGroup_Task : normeto.opti.utilities.NORMETOTask
	{
		#region "Structors"
		public ItemizedGroup_Task()
			: base()
		{

		}
		#endregion

		#region "Functions"
		/// <summary>
		/// Refreshes itemGroupTaskData.orderGroupListCont in place, so the caller reads the result
		/// from the same data object it passed in.
		/// </summary>
		public static void orderGroup_getList(NORMETOTaskData data)
		{
			// A null argument and an argument of another NORMETOTaskData type get the same bare
			// Exception.
			if (data == null || !(data is ItemizedGroup_TaskData)) throw new Exception();
			ItemizedGroup_TaskData itemGroupTaskData = (ItemizedGroup_TaskData)data;

			// Creates the container when absent so that its LastRefreshDateTime can be read for
			// the query below.
			if (itemGroupTaskData.orderGroupListCont == null) itemGroupTaskData.orderGroupListCont = new OrderGroup.ListContainer();
			// Read before the select, so the stamp later stored by refreshFromUtdList is never
			// later than the data it covers.
			DateTime retrievalTime = NORMETOClock.getNow();
			OrderGroup.ListContainer newListCont = new OrderGroup.ListContainer();
			// The container's last refresh time is the only filter given here; the other filter
			// arguments are null.
			newListCont.select(null, null, null, null, null, itemGroupTaskData.orderGroupListCont.LastRefreshDateTime, true);
			NORMETOObjectRefresh<OrderGroup> utdList = new NORMETOObjectRefresh<OrderGroup>(newListCont.list, false);
			// The audit-log wrapper list is copied only when the held container is null or empty,
			// so a container that already has items keeps its own wrappers.
			if (!NORMETOObjectListContainer_Base<OrderGroup>.NotNullOrEmpty(itemGroupTaskData.orderGroupListCont)) itemGroupTaskData.orderGroupListCont.alAddWrapList = newListCont.alAddWrapList;
			itemGroupTaskData.orderGroupListCont.refreshFromUtdList(utdList, retrievalTime);
		}

		public static void orderGroup_send(NORMETOTaskData data)
		{
			if (data == null || !(data is ItemizedGroup_TaskData)) throw new Exception();
			ItemizedGroup_TaskData itemGroupTaskData = (ItemizedGroup_TaskData)data;
		}

		/// <summary>
		/// Same incremental refresh as orderGroup_getList, applied to resultGroupListCont.
		/// </summary>
		public static void resultGroup_getList(NORMETOTaskData data)
		{
			if (data == null || !(data is ItemizedGroup_TaskData)) throw new Exception();
			ItemizedGroup_TaskData itemGroupTaskData = (ItemizedGroup_TaskData)data;

			// Created when absent, for the same reason as in orderGroup_getList.
			if (itemGroupTaskData.resultGroupListCont == null) itemGroupTaskData.resultGroupListCont = new ResultGroup.ListContainer();
			DateTime retrievalTime = NORMETOClock.getNow();
			ResultGroup.ListContainer newListCont = new ResultGroup.ListContainer();
			newListCont.select(null, null, null, null, null, itemGroupTaskData.resultGroupListCont.LastRefreshDateTime, true);
			NORMETOObjectRefresh<ResultGroup> utdList = new NORMETOObjectRefresh<ResultGroup>(newListCont.list, false);
			if (!NORMETOObjectListContainer_Base<ResultGroup>.NotNullOrEmpty(itemGroupTaskData.resultGroupListCont)) itemGroupTaskData.resultGroupListCont.alAddWrapList = newListCont.alAddWrapList;
			itemGroupTaskData.resultGroupListCont.refreshFromUtdList(utdList, retrievalTime);
		}

		public static void resultGroup_retrieve(NORMETOTaskData data)
		{
			if (data == null || !(data is ItemizedGroup_TaskData)) throw new Exception();
			ItemizedGroup_TaskData itemGroupTaskData = (ItemizedGroup_TaskData)data;

			bool labsAreEnabled = false;
			// The message goes into the task's error tracker; no exception is thrown.
			if (!labsAreEnabled) NORMETOErrorTracker.addStr(ref itemGroupTaskData.errorTracker, "No Labs have been enabled.", true);
		}
		#endregion
	}
}
