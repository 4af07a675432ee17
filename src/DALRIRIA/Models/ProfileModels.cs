using System.Collections.Generic;

namespace DalriRia.Models
{
    /// <summary>
    /// The player's feedback messages, as the server lists them
    /// </summary>
    public class FeedBackData
    {
        public List<FeedBack> ObjFeedBackList { get; set; }
    }

    public class FeedBack
    {
        public string FeedbackTypeDetail { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// How often the nickname was changed and what the next change costs
    /// </summary>
    public class NickNameChangeCount
    {
        public int ChangeCount { get; set; }

        public double Cost { get; set; }

        public string CostMessage { get; set; }
    }
}
