/*
 * Collects merge outcomes and asks merge policies whether a merge should go on. MergeContext holds
 * a list of MergeInfo records (a code plus text) and a list of policies, each list created on
 * first access. A caller adds records and policies, consults continueMerge, reads the combined
 * MergeResult, and calls reset to reuse the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RaltaRen
{
    public struct MergeInfo
    {
        public MergeInfo(eMergeResult c, String desc) { this.MergeCode = c; this.Description = desc; }
        public eMergeResult MergeCode;
        public String Description;
    }

    public class MergeContext
    {
        public MergeContext() {}

        public void addRecord(eMergeResult code,String desc)
        {
            RecordList.Add(new MergeInfo(code, desc));
        }

        /// <summary>
        /// Null policies and policies already in the list (compared by Equals) are ignored, so the
        /// same policy is never asked twice.
        /// </summary>
        public void addMergePolicy(IMergePolicy policy)
        {
            if (policy != null && !PolicyList.Contains(policy))
            {
                PolicyList.Add(policy);
            }
        }

        /// <summary>
        /// Starts from kAllRight and ORs in every recorded code, so with no records the result is
        /// kAllRight, and any code once recorded stays set until reset.
        /// </summary>
        public eMergeResult MergeResult
        {
            get {
                eMergeResult allResult = eMergeResult.kAllRight;
                if (RecordList == null)
                    return allResult;
                foreach (var info in RecordList)
                    allResult |= info.MergeCode;
                return allResult; ; 
            }
        }

        public System.Collections.IEnumerable Records
        {
            get { return RecordList; }
        }
 
        public MergeContext reset(bool bResetPolicyToo = false)
        {
            RecordList.Clear();
            if(bResetPolicyToo)
                PolicyList.Clear();
            return this;
        }

        /// <summary>
        /// Policies are asked in the order they were added. The first one to return a value above
        /// zero stops the loop and its value is returned; otherwise the last policy's answer is
        /// returned, or kContinueMerge if no policy was ever added.
        /// </summary>
        public eMergeControl continueMerge(eMergeResult mCode, Database hostDb, CuiObject hostObj, Database mergeDb, CuiObject mergeObj)
        {
            if (MergePolicies == null)
                return eMergeControl.kContinueMerge;
            eMergeControl retValue = eMergeControl.kContinueMerge;
            foreach (var policy in PolicyList)
            {
                if (policy != null)
                {
                    if((retValue = policy.continueMerge(mCode, hostDb, hostObj, mergeDb, mergeObj)) >0)
                        break;
                }
            }
            return retValue;
        }

        protected List<IMergePolicy> PolicyList
        {
            get {
                if (MergePolicies == null)
                    MergePolicies = new List<IMergePolicy>();
                return MergePolicies;
            }
        }

      

        protected List<MergeInfo> RecordList
        {
            get {
                if (MergeRecords == null)
                    MergeRecords = new List<MergeInfo>();
                return MergeRecords;

            }
        }

        protected List<MergeInfo> MergeRecords;

        protected List<IMergePolicy> MergePolicies;
    }
}
