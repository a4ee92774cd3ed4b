/*
 * Holds one litter: its mother, its birth date and date-estimate type, an ID and grouping key, and
 * its offspring in a list created empty, so LitterSize is the member count.
 */
using System;
using System.Collections.Generic;
using PMxCoreData;

namespace Demography
{
    public class Litter
    {
        public string ID;
        private List<Individual> m_Members;
        public string key;
        public Individual Mother;
        public DateTime DOLB;
        public DateEstType DOLBEst;

        public List<Individual> Members
        {
            get { return m_Members; }
        }

        public int LitterSize
        {
            get { return m_Members.Count; }
        }

        public bool SameDOLB = true; //in case the DOLBs are different

        public Litter()
        {
            m_Members = new List<Individual>();
        }
    }
}
