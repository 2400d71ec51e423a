namespace BelneLin.Helpers
{
    public static class PttPriorityHelper
    {
        /// <summary>
        /// Priority 0 is read as 6. An old priority of 11 can always be interrupted and an old
        /// priority of 1 never can. Apart from those, a higher number cannot interrupt a lower one,
        /// and equal priorities interrupt only when interruptByDefault is set.
        /// </summary>
        public static bool TestAllowInterrupt(byte pttPriorityOld, byte pttPriorityNew, bool interruptByDefault)
        {
            // коррекция приоритетов
            if (pttPriorityNew == 0)
                pttPriorityNew = 6;
            if (pttPriorityOld == 0)
                pttPriorityOld = 6;

            // возможно, это экстренное сообщение (самый высокий приоритет)
            if (pttPriorityOld == 11)
                return true;

            // если это не экстренное сообщение (см выше), и наименьший приоритет, 
            if (pttPriorityOld == 1)
                return false;  // нельзя прервать

            // более старые разрешены к прерыванию только более старыми
            if (pttPriorityNew > pttPriorityOld)
                return false; // новый более младший

            // более старые разрешены к прерыванию более старыми, но только если это не одинаковые приоритеты  
            if (pttPriorityNew == pttPriorityOld && !interruptByDefault)
                return false; // новый более младший, но так как не разрешен повтор на этом приоритете, то нельзя

            return true; // можно прерывать
        }
    }
}
