namespace obrera.einvoice
{
    public class CommandData
    {
        /// <summary>
        /// Loại lệnh mà frontend gửi đến .
        /// </summary>
        public int CommandType { get; set; }


        /// <summary>
        /// Dữ liệu command 
        /// </summary>
        public object CommandObject { get; set; }

        public CommandData()
        {
            // A new instance starts in the same state as after Clear: command type 0 and no data.
            Clear();
        }

        public CommandData(int CommandType, object CommandObject)
        {
            this.CommandType = CommandType;
            this.CommandObject = CommandObject;

        }

        public string ToString()
        {
            // A missing command object is written as the text "null".
            return string.Format("CommandType: {0}; CommandObject: {1}", CommandType, CommandObject == null ?  "null" : CommandObject.ToString());
        }

        public void SetData(int cmdType, object cmdObject)
        {
            this.CommandType = cmdType;
            this.CommandObject = cmdObject;
        }

        public void Clear()
        {
            this.CommandType = 0;
            this.CommandObject = null;
        }

    }
}
