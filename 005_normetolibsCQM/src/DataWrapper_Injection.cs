/*
 * Tracks lists of DataWrappers being pushed down a logic tree. Each DataWrapper_Injection pairs
 * its wrappers with a path of LogicPath_Piece steps (a logic type plus an optional index) and a
 * cursor into that path. The collection advances all cursors together, filters injections whose
 * step at the cursor plus an offset matches a target logic type, and finds an injection whose path
 * ends at its current step. A position that getValueAtIndex returns null for counts as no step.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using normeto.libs;

namespace normeto.libs.CQM {
    using static PrineVex.EnumTypes;
    public class DataWrapper_InjectionCollection {
        public List<DataWrapper_Injection> injectionList;
        public DataWrapper_InjectionCollection(List<DataWrapper_Injection> injectionList) {
            this.injectionList = injectionList;
        }

        //This represents the end of processing for a given logic type.
        public void incrementCurrentLogicPathPosition() {
            // Moves every injection one step along its path, whether or not its current step
            // matched anything.
            for (int i = injectionList.Count - 1; i >= 0; i--) {
                DataWrapper_Injection dataWrapper_Injection = injectionList[i];
                dataWrapper_Injection.currentLogicPathPosition++;
            }
        }

        /// <summary>
        /// Keeps injections whose step at currentLogicPathPosition plus logicPathPositionOffset has
        /// the target type and, when index is given, the same index; a piece with a null index
        /// never matches a given index. Returns null rather than an empty collection when nothing
        /// matches.
        /// </summary>
        public DataWrapper_InjectionCollection getNew(EnumTypes_CQM.LogicType targetLogicType, bool cloneInjectionList, int logicPathPositionOffset, Nullable<int> index = null) {
            List<DataWrapper_Injection> wrapperList = null;
            for (int i=injectionList.Count-1; i>=0; i--) {
                DataWrapper_Injection dataWrapper_Injection = injectionList[i];
                LogicPath_Piece piece = ValneVo.getValueAtIndex(dataWrapper_Injection.logicPathPieceColl.pieceList, dataWrapper_Injection.currentLogicPathPosition + logicPathPositionOffset);
                if (piece == null || !piece.logicType.Equals(targetLogicType) 
                    || (index.HasValue && !index.Equals(piece.index))) {
					continue;
				}
                // The copy is a new injection object with its own cursor but the same wrapper list
                // and path references, so later increments in one collection do not move the
                // other's cursors.
                if (cloneInjectionList) dataWrapper_Injection = new DataWrapper_Injection(dataWrapper_Injection.dataWrapList,
                        dataWrapper_Injection.logicPathPieceColl, dataWrapper_Injection.currentLogicPathPosition);
				ValneVo.Add(ref wrapperList, dataWrapper_Injection);
            } //End For
            if (!ValneVo.NotNullOrEmpty(wrapperList)) return null;
            return new DataWrapper_InjectionCollection(wrapperList);
        }

        //This is the next immediate pathElement
        public DataWrapper_Injection getMatchingInjection(EnumTypes_CQM.LogicType targetLogicType) {
            for (int i=injectionList.Count - 1; i>=0; i--) {
                DataWrapper_Injection dataWrapper_Injection = injectionList[i];
                LogicPath_Piece piece = ValneVo.getValueAtIndex(dataWrapper_Injection.logicPathPieceColl.pieceList, dataWrapper_Injection.currentLogicPathPosition);
                // Matches only when the current step has the target type and no step follows it,
                // so the path ends here; scanning from the end returns the last such injection in
                // the list.
                if (piece == null || !piece.logicType.Equals(targetLogicType) 
                    || ValneVo.getValueAtIndex(dataWrapper_Injection.logicPathPieceColl.pieceList, dataWrapper_Injection.currentLogicPathPosition + 1) != null) continue;
                return dataWrapper_Injection;
            }
            return null;
        }
    }

	public class DataWrapper_Injection {
        public List<DataWrapper> dataWrapList;
		public LogicPath_PieceCollection logicPathPieceColl;
        /// <summary>
        /// Index into logicPathPieceColl.pieceList; stays 0 when the constructor gets no position.
        /// </summary>
        public int currentLogicPathPosition = 0;
        public DataWrapper_Injection(List<DataWrapper> dataWrapList, LogicPath_PieceCollection logicPathPieceColl, 
                                     Nullable<int> currentLogicPathPosition = null) {
            this.dataWrapList = dataWrapList;
			this.logicPathPieceColl = logicPathPieceColl;
            if(currentLogicPathPosition.HasValue) this.currentLogicPathPosition = currentLogicPathPosition.Value;
        }
    }

    public class LogicPath_PieceCollection {
        public List<LogicPath_Piece> pieceList;
        public LogicPath_PieceCollection(List<LogicPath_Piece> pieceList) {
            this.pieceList = pieceList;
        }
    }
    public class LogicPath_Piece{
        public EnumTypes_CQM.LogicType logicType;
        /// <summary>
        /// Optional position filter compared by getNew when it is asked for a specific index.
        /// </summary>
        public Nullable<int> index;
        public LogicPath_Piece(EnumTypes_CQM.LogicType logicType, Nullable<int> index) {
            this.logicType = logicType;
            this.index = index;
        }
	}
}
