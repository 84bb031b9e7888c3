namespace zendelia.Data.Entities{
	/// <summary>
	///A sysdiagram object relates to a database table
	/// </summary>
	public class sysdiagram
	{
		public int diagram_id
        {
            get; set;
        }
		public string name
        {
            get; set;
        }
	}
}
