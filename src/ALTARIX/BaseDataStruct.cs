/*
 * Base type for data structures: build returns null and parse and Clear do nothing until a
 * subclass overrides them, while root holds string-keyed values.
 */
using System.Collections;
using System.Collections.Generic;

namespace ALTARIX{
	public class BaseDataStruct
	{
		public IDictionary root = new Dictionary<string, System.Object>();

		public BaseDataStruct(){
		}

		public virtual JSONObject build() {
			return null;
		}

		public virtual void parse(JSONObject obj) {
		}

		public virtual void parse(string strData) {
		}

		public virtual void Clear(){

		}
	}
}
