/*
 * Computes a set of flags describing how the current user and host relate to one message and what
 * they may do with it. The flags cover author, sender, recipient, bcc and unread state, whether
 * the message can be edited or saved, and whether its content differs from a stored copy. The
 * static factory reads the current employee id, master-admin flag and host name from NORMETOAdmin,
 * then derives each flag from the message's creating, from and receiving fields. Addressing is
 * checked against the message's recipient lists for mail and against the thread's member list for
 * instant messages. The result is a plain holder of public fields with no further behaviour.
 */
using System;
using normeto.opti.aims;
using normeto.opti.utilities;

namespace normeto.libs.Messaging {
     /*RALNEDORMessageRules
      * 
      * NOTES:
      * 
      * -----PURPOSE: To store a separate instance with recognition fields set for a message-thread or message, to simplify recognition of rules dependent on that thread or message (EX: matching "isNew", "isSelf", etc.).
      */
    public class RALNEDORMessageRules {
        #region Constructors/getters/setters

        /// <summary>
        /// Starts every flag false and the identity empty; canEdit keeps its field default, which
        /// is also false. The factory relies on these defaults for any flag it does not reach, such
        /// as when no message is given.
        /// </summary>
        public RALNEDORMessageRules() {
            this.empid                      = 0;
            this.compName                   = null;
            this.isMasterAdmin              = false;
            this.isNew                      = false;
            this.isCreatedByMeOrMyMachine   = false;
            this.isFromMe                   = false;
            this.isFromMyMachine            = false;
            this.isFromMeOrMyMachine        = false;
            this.isToMeOrMyMachine          = false;
            this.isToMe                     = false;
            this.isToMyMachine              = false;
            this.isToMeBcc                  = false;
            this.isToMyMachineBcc           = false;
            this.isUnreadToMeOrMyMachine    = false;
            this.canSaveAsDraft             = false;
            this.isSent                     = false;
            this.canSave                    = false;
            this.contentEdited              = false;
            this.shouldPromptForNew         = false;
        }

        /// <summary>
        /// Builds the rules for the current user and host against ralnedorMsg. threadType decides how
        /// addressing is checked, and oldRalnedorMsg, when given, is the stored copy that edits and the
        /// sent or draft state are judged against.
        /// </summary>
        public static RALNEDORMessageRules getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType threadType, RALNEDORMessageThread thread = null, RALNEDORMessage ralnedorMsg = null, RALNEDORMessage oldRalnedorMsg = null) {
            RALNEDORMessageRules retRALNEDORMessageRules = new RALNEDORMessageRules();

            retRALNEDORMessageRules.compName     = NORMETOAdmin.getHostName(true);
            retRALNEDORMessageRules.empid        = NORMETOAdmin.Admin.getCurrentEmpid();

            // isMasterAdmin stays false when no current employee is set.
            Employee currentEmp = NORMETOAdmin.Admin.currentEmp;
            if(currentEmp != null)
                retRALNEDORMessageRules.isMasterAdmin                = currentEmp.master_admin;

            // Without a message only empid, compName and isMasterAdmin are filled in, and every
            // message flag stays false.
            if(ralnedorMsg == null)
                return retRALNEDORMessageRules;

            // A message without an id has not been stored yet.
            retRALNEDORMessageRules.isNew                            = !ralnedorMsg.id.HasValue;

            // These two flags look at who created the record. An empid of 0 or less, or an empty
            // host name, never matches, so an unset identity cannot match an unset field.
            // String.Equals compares host names ordinally and case-sensitively.
            retRALNEDORMessageRules.isFromMe                         = (retRALNEDORMessageRules.empid > 0        && ralnedorMsg.creatingEmpid.HasValue) && retRALNEDORMessageRules.empid.Equals(ralnedorMsg.creatingEmpid.Value);
            retRALNEDORMessageRules.isFromMyMachine                  = (!String.IsNullOrEmpty(retRALNEDORMessageRules.compName)) && String.Equals(retRALNEDORMessageRules.compName, ralnedorMsg.creatingComputer);
            retRALNEDORMessageRules.isCreatedByMeOrMyMachine         = retRALNEDORMessageRules.isFromMe || retRALNEDORMessageRules.isFromMyMachine;

            // Unlike isFromMe, this uses the sender fields, and only the branch that matches
            // fromEntityType can succeed. An Employee sender is matched by empid and a Machine
            // sender by computer name; any other entity type gives false.
            retRALNEDORMessageRules.isFromMeOrMyMachine              = (retRALNEDORMessageRules.empid > 0 && ralnedorMsg.fromEntityType.Equals(RALNEDORMessageEntity.EntityType.Employee) && ralnedorMsg.fromEmpid > 0 && retRALNEDORMessageRules.empid.Equals(ralnedorMsg.fromEmpid))
                                                                    || (!String.IsNullOrEmpty(retRALNEDORMessageRules.compName) && ralnedorMsg.fromEntityType.Equals(RALNEDORMessageEntity.EntityType.Machine) && String.Equals(retRALNEDORMessageRules.compName, ralnedorMsg.fromComputerName));

            retRALNEDORMessageRules.isSent                           = ralnedorMsg.id.HasValue && !ralnedorMsg.isDraft;
            // The chained assignment gives canSave, canEdit and canSaveAsDraft one value: true for
            // an unsaved message, or for a draft whose sender is this user or host. Example: a
            // stored draft with an Employee sender and fromEmpid 12 gives true for empid 12. The
            // same draft gives false for empid 7, and any sent message gives false.
            retRALNEDORMessageRules.canSave                          = retRALNEDORMessageRules.canEdit = retRALNEDORMessageRules.canSaveAsDraft = (retRALNEDORMessageRules.isNew || (ralnedorMsg.isDraft && retRALNEDORMessageRules.isFromMeOrMyMachine));

            retRALNEDORMessageRules.isUnreadToMeOrMyMachine          = ralnedorMsg.unreadToMeOrMyMachine;

            // Mail checks the message's own recipient lists.
            if(threadType.Equals(RALNEDORMessageThread.ThreadType.Mail)) {
                // The empid counts as addressed if it is in the to, cc or bcc list. Each search
                // result is compared with the -1 passed as its fallback, which is why empid must
                // be positive first.
                retRALNEDORMessageRules.isToMe                       = retRALNEDORMessageRules.empid > 0 && (ValneVo.SearchList_GetFirstMatching(retRALNEDORMessageRules.empid, ralnedorMsg.receivingEmpids, NORMETOInt.CompareNormal(), -1) != -1 || ValneVo.SearchList_GetFirstMatching(retRALNEDORMessageRules.empid, ralnedorMsg.receivingEmpids_cc, NORMETOInt.CompareNormal(), -1) != -1 || ValneVo.SearchList_GetFirstMatching(retRALNEDORMessageRules.empid, ralnedorMsg.receivingEmpids_bcc, NORMETOInt.CompareNormal(), -1) != -1);
                // Host names are searched in the same three lists, with a null result meaning no
                // match.
                retRALNEDORMessageRules.isToMyMachine                = (!String.IsNullOrEmpty(retRALNEDORMessageRules.compName)) && (ValneVo.SearchList_GetFirstMatching(retRALNEDORMessageRules.compName, ralnedorMsg.receivingCompNames, NORMETOString.CompareNormal()) != null || ValneVo.SearchList_GetFirstMatching(retRALNEDORMessageRules.compName, ralnedorMsg.receivingCompNames_cc, NORMETOString.CompareNormal()) != null || ValneVo.SearchList_GetFirstMatching(retRALNEDORMessageRules.compName, ralnedorMsg.receivingCompNames_bcc, NORMETOString.CompareNormal()) != null);

                // The bcc flags repeat the search on the bcc lists alone, so a user in both the to
                // and bcc lists gets both isToMe and isToMeBcc.
                retRALNEDORMessageRules.isToMeBcc                    = retRALNEDORMessageRules.empid > 0 && (ValneVo.SearchList_GetFirstMatching(retRALNEDORMessageRules.empid, ralnedorMsg.receivingEmpids_bcc, NORMETOInt.CompareNormal(), -1) != -1);
                retRALNEDORMessageRules.isToMyMachineBcc             = (!String.IsNullOrEmpty(retRALNEDORMessageRules.compName)) && (ValneVo.SearchList_GetFirstMatching(retRALNEDORMessageRules.compName, ralnedorMsg.receivingCompNames_bcc, NORMETOString.CompareNormal()) != null);
            }
            else if(threadType.Equals(RALNEDORMessageThread.ThreadType.InstantMessage)) {
                // Instant messages take addressing from the thread members, not from the message.
                // With no thread, or with any other thread type, isToMe and isToMyMachine stay
                // false.
                if(thread != null) {
                    // Both member searches run while holding thread.memberListCont_lockObj.
                    lock(thread.memberListCont_lockObj) {
                        // Probe members are built from the empid or host name and matched with
                        // different comparers; the host probe uses the comparer that also checks
                        // the computer name.
                        retRALNEDORMessageRules.isToMe           = retRALNEDORMessageRules.empid > 0 && thread.MemberListCont.search_getFirstMatching(new RALNEDORMessage_Thread_Member(retRALNEDORMessageRules.empid), RALNEDORMessage_Thread_Member.CompareEntityTypeAndEmpid(), false) != null;
                        retRALNEDORMessageRules.isToMyMachine    = !String.IsNullOrEmpty(retRALNEDORMessageRules.compName) && thread.MemberListCont.search_getFirstMatching(new RALNEDORMessage_Thread_Member(retRALNEDORMessageRules.compName), RALNEDORMessage_Thread_Member.CompareEntityTypeAndEmpidAndComputerName(), false) != null;
                    }
                }
            }

            // The message's unread flag alone also makes it count as addressed, even when no list
            // or member matched.
            retRALNEDORMessageRules.isToMeOrMyMachine                = (ralnedorMsg.unreadToMeOrMyMachine || retRALNEDORMessageRules.isToMe) || retRALNEDORMessageRules.isToMyMachine;

            // With no stored copy, a prompt is wanted when an editable message holds anything
            // beyond its starting state: notes, an urgency other than 1, a None or empty sender,
            // or any recipient. Example: a new message with urgency 2 gives true. A new message
            // with urgency 1, no notes, an Employee sender with fromEmpid 12 and empty lists gives
            // false.
            if(oldRalnedorMsg == null)
                retRALNEDORMessageRules.shouldPromptForNew           = (!String.IsNullOrEmpty(ralnedorMsg.notes) || !ralnedorMsg.urgency.Equals(1) || ralnedorMsg.fromEntityType.Equals(RALNEDORMessageEntity.EntityType.None) || (ralnedorMsg.fromEmpid < 1 && String.IsNullOrEmpty(ralnedorMsg.fromComputerName)) || ValneVo.NotNullOrEmpty(ralnedorMsg.receivingEmpids) || ValneVo.NotNullOrEmpty(ralnedorMsg.receivingEmpids_cc) || ValneVo.NotNullOrEmpty(ralnedorMsg.receivingEmpids_bcc) || ValneVo.NotNullOrEmpty(ralnedorMsg.receivingCompNames) || ValneVo.NotNullOrEmpty(ralnedorMsg.receivingCompNames_cc) || ValneVo.NotNullOrEmpty(ralnedorMsg.receivingCompNames_bcc)) && retRALNEDORMessageRules.canEdit;
            else {
                // With a stored copy, the stored state overrides isSent and canSaveAsDraft from
                // above, but canSave and canEdit keep the value taken from ralnedorMsg.
                retRALNEDORMessageRules.isSent                       = oldRalnedorMsg.id.HasValue && !oldRalnedorMsg.isDraft;
                // This uses the stored draft flag but the sender test from the current message, so
                // a stored non-draft can never be saved as a draft here.
                retRALNEDORMessageRules.canSaveAsDraft               = (oldRalnedorMsg.isDraft && retRALNEDORMessageRules.isFromMeOrMyMachine);
                // Ends up true when any compared field differs. The negated group covers notes,
                // urgency, sender and every list except the machine bcc list, which is tested
                // separately after the final or.
                retRALNEDORMessageRules.contentEdited                = !(ralnedorMsg.notes.Equals(oldRalnedorMsg.notes) && ralnedorMsg.urgency.Equals(oldRalnedorMsg.urgency) && ralnedorMsg.fromEntityType.Equals(oldRalnedorMsg.fromEntityType) && NORMETOInt.CompareNullable().Compare(ralnedorMsg.fromEmpid, oldRalnedorMsg.fromEmpid) == 0 && NORMETOString.Equals(ralnedorMsg.fromComputerName, oldRalnedorMsg.fromComputerName, true) && ValneVo.ListEquals(ralnedorMsg.receivingEmpids, oldRalnedorMsg.receivingEmpids) && ValneVo.ListEquals(ralnedorMsg.receivingEmpids_cc, oldRalnedorMsg.receivingEmpids_cc) && ValneVo.ListEquals(ralnedorMsg.receivingEmpids_bcc, oldRalnedorMsg.receivingEmpids_bcc) && ValneVo.ListEquals(ralnedorMsg.receivingCompNames, oldRalnedorMsg.receivingCompNames) && ValneVo.ListEquals(ralnedorMsg.receivingCompNames_cc, oldRalnedorMsg.receivingCompNames_cc)) || !ValneVo.ListEquals(ralnedorMsg.receivingCompNames_bcc, oldRalnedorMsg.receivingCompNames_bcc);
                // A change only prompts while the message can still be edited, so an edited sent
                // message gives false.
                retRALNEDORMessageRules.shouldPromptForNew           = retRALNEDORMessageRules.contentEdited && retRALNEDORMessageRules.canEdit;
            }

            return retRALNEDORMessageRules;
        }

        #endregion

        #region Variables

        /// <summary>
        /// Current employee id; 0 or less never matches any employee field.
        /// </summary>
        public int              empid;
        /// <summary>
        /// Current host name; null or empty never matches.
        /// </summary>
        public String           compName;

        public bool             isMasterAdmin;

        /// <summary>
        /// Always equals canSave once the factory has run with a message.
        /// </summary>
        public bool             canEdit;

        public bool             isNew;

        /// <summary>
        /// Built from the creating fields, whereas isFromMeOrMyMachine uses the sender fields.
        /// </summary>
        public bool             isCreatedByMeOrMyMachine;

        public bool             isFromMe;
        public bool             isFromMyMachine;
        public bool             isFromMeOrMyMachine;

        /// <summary>
        /// Also true when the message is marked unread to this user or host.
        /// </summary>
        public bool             isToMeOrMyMachine;
        public bool             isToMe;
        public bool             isToMyMachine;

        /// <summary>
        /// Set only for mail threads.
        /// </summary>
        public bool             isToMeBcc;
        public bool             isToMyMachineBcc;

        public bool             isUnreadToMeOrMyMachine;

        public bool             canSaveAsDraft;
        public bool             isSent;
        public bool             canSave;
        /// <summary>
        /// Set only when a stored copy is given.
        /// </summary>
        public bool             contentEdited;

        public bool             shouldPromptForNew;

        #endregion
    }
}
