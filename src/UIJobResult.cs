
/// <summary>
/// Holds one mutable UIJobResultEnum; StatsPanelManager resets it to Undefined for each job and
/// sets it to OK on confirmation.
/// </summary>
public class UIJobResult {

	// Local variables
	private UIJobResultEnum result;

	/*
		++
		++ CONSTRUCTOR
		++
	*/
	public UIJobResult(UIJobResultEnum initResult) {
		this.result = initResult;
	}

	/*
		++
		++ GETTER AND SETTER
		++
	*/
	public UIJobResultEnum getResult() {
		return this.result;
	}

	public void setResult(UIJobResultEnum newResult) {
		this.result = newResult;
	}
}
