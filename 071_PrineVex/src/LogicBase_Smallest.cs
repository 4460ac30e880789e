/*
 * Abstract serializable base holding a nullable result; convertToSmallest does nothing here.
 */
namespace PrineVex {
	[System.Serializable]
	public abstract class LogicBase_Smallest{
		public bool? result;
		public LogicBase_Smallest(){
			
		}
		
		public virtual void convertToSmallest(LogicBase_Smallest small){
			
		}
	}
}
