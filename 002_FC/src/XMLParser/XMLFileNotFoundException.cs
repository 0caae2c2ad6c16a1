/*
 * Exception subclass with no extra state that passes an optional message to its base class.
 */
using System;

namespace XMLParser {
	public class XMLFileNotFoundException:Exception {
		public XMLFileNotFoundException():base() {
		}
		
		public XMLFileNotFoundException(string message):base(message) {
		}
		
	}
}
