/*
 * Loads, edits and saves the rewards table as an id list whose ids run from 0 to 0x7F. Each Reward
 * copies two strings and nine integer fields of a record, and SaveReward writes them back in the
 * same places. A team's third kit is one reward whose label is 30000000 + teamid*10. Add3rdKit
 * builds it through the two-argument constructor, and Search3rdKit and Remove3rdKit find it by
 * that label.
 */
using System;

namespace FifaLibrary11
{
	public class Reward : IdObject
	{
        public string m_clip;	//CLIP,str
        public string m_name;	//NAME,str
        public int m_type;		//TYPE
        public int m_label;		//LABEL
        public int m_value;		//VALUE
        public int m_buyable;	//BUYABLE,int
        public int m_xbox;		//XBOX,int
        public int m_ps2;		//PS2,int
        public int m_gc;		//GC,int
        public int m_pc;		//PC,int
        public int m_triggers;  //TRIGGERS,bit flag

		public Reward(Record r):base(r.KeyField[0])
		{
            m_clip = r.StringField[0];
            m_name = r.StringField[1];
            // Reads integer fields 0 to 8 in order; SaveReward writes to the same indices.
            m_type = r.GetAndCheckIntField(0);
            m_label = r.GetAndCheckIntField(1);
            m_value = r.GetAndCheckIntField(2);
            m_buyable = r.GetAndCheckIntField(3);
            m_xbox = r.GetAndCheckIntField(4);
            m_ps2 = r.GetAndCheckIntField(5);
            m_gc = r.GetAndCheckIntField(6);
            m_pc = r.GetAndCheckIntField(7);
            m_triggers = r.GetAndCheckIntField(8);
        }

        public Reward(int id, int teamid) : base(id)
        {
            // Team 42 gives clip assets/kits/j3_00042.swf, name KIT42 and label 30000420. The
            // label is the key Search3rdKit looks for.
            m_clip = "assets/kits/j3_" + teamid.ToString("D5") + ".swf";
            m_name = "KIT" + teamid.ToString();
            m_type = 2;
            m_label = 30000000 + teamid*10;
            m_value = 0;
            m_buyable = 1;
            m_xbox = 1;
            m_ps2 = 1;
            m_gc = 1;
            m_pc = 1;
            m_triggers = 0;
        }

        /// <summary>
        /// Only the id is set; every other field keeps its default.
        /// </summary>
        public Reward (int id) : base(id)
        {
        }

        public void SaveReward(Record r)
        {
            r.KeyField[0] = Id;
            r.StringField[0] = m_clip;
            r.StringField[1] = m_name;
            r.IntField[0] = m_type;
            r.IntField[1] = m_label;
            r.IntField[2] = 0;
            r.IntField[3] = m_buyable;
            r.IntField[4] = m_xbox;
            r.IntField[5] = m_ps2;
            r.IntField[6] = m_gc;
            r.IntField[7] = m_pc;
            r.IntField[8] = m_triggers;
        }
	}

    public class RewardList : IdArrayList
    {
        public RewardList() : base(typeof(Reward)) { }
        public RewardList(DbFile fifaDbFile) : base(typeof(Reward)) { Load(fifaDbFile); }

        public void Load(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.rewards];
            // Raises the descriptor's maximum for field 1 to 0x01FFFFFF before any rows are read.
            if (t.TableDescriptor.MaxValues[1] != 0x01FFFFFF)
            {
                t.TableDescriptor.MaxValues[1] = 0x01FFFFFF;
            }
            MinId = 0;
            MaxId = 0x7F;
            Clear();
            for (int i = 0; i < t.NRecords; i++)
            {
                Record r = t.Records[i];
                Reward reward = new Reward(r);
                Add(reward);
            }
        }

        public void Save(DbFile fifaDbFile)
        {
            Table t = fifaDbFile.Table[TI.rewards];
            // Sizes the table to the list, then writes each reward to the record at its list
            // position.
            t.ResizeRecords(this.Count);
        
            int i=0;
            foreach (Reward reward in this)
            {
                Record r = t.Records[i];
                i++;
                reward.SaveReward(r);                
            }
        }

        /// <summary>
        /// Returns the list index, not the reward id, of the first reward with the team's label, or
        /// -1. For example, team 7 looks for 30000070.
        /// </summary>
        public int Search3rdKit(int teamid)
        {
            int label = teamid * 10 + 30000000;
            foreach(Reward reward in this)
            {
                if (reward.m_label == label)
                {
                    return IndexOf(reward);
                }
            }
            return -1;
        }

        public bool Remove3rdKit(int teamid)
        {
            int n = Search3rdKit(teamid);
            if (n >= 0)
            {
                // Removes by the list index that Search3rdKit returned.
                RemoveAt(n);
                return true;
            }
            return false;
        }

        public Reward Add3rdKit(int teamid)
        {
            // When GetNewId gives a negative value, MaxId (0x7F) is used instead. A team that
            // already has a third-kit reward gets null, and nothing is added.
            int newId = this.GetNewId();
            if (newId<0) newId = MaxId;
            int n = Search3rdKit(teamid);
            if (n >= 0)
            {
                return null;
            }
            Reward reward = new Reward(newId, teamid);
            InsertId(reward);
            return reward;
        }
    }
}
