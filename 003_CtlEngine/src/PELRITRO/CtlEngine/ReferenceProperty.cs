/*
 * Holds one step of a reference chain: a member name, an optional int index, and whether the step
 * is read as a property or called as a method. The walker queues these steps and applies them in
 * order.
 */
using System;
using System.Collections;

namespace PELRITRO.CtlEngine {

	public class ReferenceProperty
	{
		private String property;
		private int index;
		private bool hasIndex = false;
		private bool isProperty = false;
		private bool isMethod = false;
		private ArrayList list = new ArrayList();

        public ReferenceProperty(String property, Object index) {
			this.property = property;
			if (index != null) {
				try {
					// An int is unboxed directly; any other value is cast to string and parsed, so
					// "3" gives 3.
					this.index = (int) index;
				}
				catch {
					this.index = int.Parse((string) index);
				}
				hasIndex = true;
			}
		}
		public String Property {
			get {return property;}
		}

		public int Index {
			get {return index;}
		}

		public bool IsProperty {
			get {return isProperty;}
			set {isProperty = value;}
		}

		public bool IsMethod {
			get {return isMethod;}
			set {isMethod = value;}
		}

		public bool HasIndex {
			get {return hasIndex;}
		}

		public ArrayList List {
			get {return list;}
		}
	}
}
