/*
 * Plain data holder for a passive skill with a table entry, id, int map and int list; the
 * constructor sets nothing.
 */
using System.Collections.Generic;
using Cmd;

    public class PassiveSkill
    {
        public PassiveSkillTable skillTable;
        public int id;
        public Dictionary<int, int> skillPro = new Dictionary<int, int>();
        public List<int> effectSkillIds = new List<int>();

        public PassiveSkill(int skillId)
        {
           
        }
}
