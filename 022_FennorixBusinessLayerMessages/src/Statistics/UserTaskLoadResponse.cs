/*
 * Summarizes one user's task load: count, decimal average time and a per-status breakdown.
 * Equality and hashing use only UserId, so sets, dictionaries, Contains and Distinct treat two
 * entries for one user as equal even when their counts differ.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace Fennorix.BusinessLayer.Messages.Statistics
{
    [Serializable]
    public class UserTaskLoadResponse
    {
        [XmlAttribute]
        public decimal TaskAverageTime { get; set; }
        [XmlAttribute]
        public int TaskCount { get; set; }
        public string UserName { get; set; }
        [XmlAttribute]
        public Guid UserId { get; set; }
        public List<UserTaskLoadByStatusResponse> LoadByStatus { get; set; }

        /// <summary>
        /// The is check rejects both null and other types before the cast, so those return false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is UserTaskLoadResponse)
            {
                return ((UserTaskLoadResponse)obj).UserId == UserId;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Hashes only UserId to match Equals, so equal objects always share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return UserId.GetHashCode();
        }
    }
}
