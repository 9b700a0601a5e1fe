/*
 * Serializable record of one data item: id, group, scope, line block, an IsArray flag and a Values
 * list that stays null until assigned.
 */
using Qframework.Common;
using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages.Dossiers.Hash
{
    [Serializable]
    public class DataMessageHash
    {

        public Guid DataId { get; set; }

        public string GroupName { get; set; }

        public bool IsArray { get; set; }

        public string LineBlock { get; set; }

        public ItemScope Scope { get; set; }

        public List<string> Values { get; set; }
    }

}
