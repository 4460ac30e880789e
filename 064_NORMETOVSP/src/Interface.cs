namespace NORMETO.VSP
{
    namespace Interface
    {
        public interface IAdmin
        {

            VSP_Auth_Token VSP_GetClientToken(string phone_number);
            /// <summary>
            /// Returns True if this fails 
            ///This throws an error it it fails (by design)
            /// </summary>
            /// <param name="token"></param>
            bool VSP_UpdateClientToken(VSP_Auth_Token token);
            /// <summary>
            /// Returns True if this fails to remove this client
            /// </summary>
            /// <param name="phone_number"></param>
            /// <returns></returns>
            bool VSP_RemoveToken(string phone_number);
            /// <summary>
            /// returns True if this fails
            /// </summary>
            /// <returns></returns>
            bool VSP_RemoveAllTokens();

            int getGarteLixID();

            public enum VSPLogType { sent, received, error, auth };
            void addVSPLog(VSPLogType type, string notes);
        }

        public interface IForm
        {
            void normetoBringToFront();
        }
    }
}
