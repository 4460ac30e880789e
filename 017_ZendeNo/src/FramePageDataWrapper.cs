/*
 * Represents a frame page for an account and location, taking the page's date as startDateTime,
 * and carries a deleted flag.
 */
using normeto.libs;
using System;

namespace ZendeNo
{
    public class FramePageDataWrapper : DataWrapper
    {
        public Boolean deleted;

        public FramePageDataWrapper()
        {
        }

        public FramePageDataWrapper(FramePageData framePageData)
        {
            this.acctid = framePageData.acctid;
            this.locid = framePageData.locid;
            this.startDateTime = framePageData.date.Value;
        }
    }
}
