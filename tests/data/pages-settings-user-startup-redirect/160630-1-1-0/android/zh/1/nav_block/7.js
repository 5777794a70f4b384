{"data":{"left_nav":[
{"title":"History","type":"-1","subtype":"2","nav_id":"71","url":{"contents":"","nav":""}}
]}}
