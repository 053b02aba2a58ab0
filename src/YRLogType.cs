/// <summary>
		///  Log category to Log any information into a file.
		/// </summary>
		public enum YRLogType { 
			/// <summary>
			/// Values 0 to 4 are explicit, so reordering members keeps each category's number.
			/// </summary>
			INFO	= 0, //TYPE_INFO
			TRICK	= 1, //TYPE_TRICK
			CUTBACK	= 2, //TYPE_CUTBACK
			TUBE	= 3, //TYPE_TUBE
			FALL	= 4  //TYPE_FALL
		};
