
/// <summary>
/// Mutable holder for an element's Idle or Working state, shared between the element and whoever
/// polls it.
/// </summary>
public class UIElementStatus {

	// Local variables
	private UIElementStatusEnum stasus;

	/*
		++
		++ CONSTRUCTOR
		++
	*/
	public UIElementStatus(UIElementStatusEnum initStatus) {
		this.stasus = initStatus;
	}

	/*
		++
		++ GETTER AND SETTER
		++
	*/
	public UIElementStatusEnum getStasus() {
		return this.stasus;
	}

	public void setStasus(UIElementStatusEnum newStatus) {
		this.stasus = newStatus;
	}

}
