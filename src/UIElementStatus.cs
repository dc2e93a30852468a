
/// <summary>
/// Holds one mutable UIElementStatusEnum, set at construction and replaced by setStatus;
/// StatsPanelManager uses it to track Idle and Working.
/// </summary>
public class UIElementStatus {

	// Local variables
	private UIElementStatusEnum status;

	/*
		++
		++ CONSTRUCTOR
		++
	*/
	public UIElementStatus(UIElementStatusEnum initStatus) {
		this.status = initStatus;
	}

	/*
		++
		++ GETTER AND SETTER
		++
	*/
	public UIElementStatusEnum getStatus() {
		return this.status;
	}

	public void setStatus(UIElementStatusEnum newStatus) {
		this.status = newStatus;
	}

}
