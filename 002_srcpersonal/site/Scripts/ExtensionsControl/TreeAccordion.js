// ExtensionsControl/TreeAccordion.ascx: its panes open and close through the Accordion's own script.
