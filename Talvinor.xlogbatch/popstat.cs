//*************************************************************************
//** MODULE: For xLogbatch
//** POPSTAT Class
//*************************************************************************

namespace Talvinor.xlogbatch
{
    public class popstat
    {
        /// <summary>
        /// Each count field (incidence, lastweek, last30days) has a matching double likelihood
        /// field.
        /// </summary>
        public int incidence;
        public int lastweek;
        public int last30days;
        public string name;
        public double likelihood;
        public double lastweeklikelihood;
        public double last30dayslikelihood;

        /// <summary>
        /// Every numeric field is set to zero, which C# fields already hold by default; name is
        /// left null.
        /// </summary>
        public popstat()
        {
            incidence = 0;
            lastweek = 0;
            last30days = 0;
            likelihood = 0;
            lastweeklikelihood = 0;
            last30dayslikelihood = 0;
        }

    }
}
